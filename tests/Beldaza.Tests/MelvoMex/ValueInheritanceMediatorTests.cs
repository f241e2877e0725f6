/*
 * Binds text boxes through the mediator, each binding with its own copy action, and checks how a
 * typed value spreads. Radolan always overwrites historic, while historic fills realtime only
 * while realtime is empty. The senders of ControlUpdated are recorded to check which targets are
 * reported and in what order. The second test expects Initialize to throw for the cycle a to b to
 * c to a, and to accept a shape where d has two sources.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MelvoMex.Gui;
using Xunit;

namespace Beldaza.Tests.MelvoMex
{
    /// <summary>
    /// The value inheritance of the settings dialog: a folder typed in one box is handed on to the
    /// boxes bound to it; circular bindings are refused before anything is bound.
    /// </summary>
    public class ValueInheritanceMediatorTests
    {
        private static TextBox Box(string name)
        {
            return new TextBox { Name = name };
        }

        /// <summary>
        /// Copies only into an empty target, so a value once handed on is kept when the source
        /// changes later.
        /// </summary>
        private static void AssignIfEmpty(Control source, Control target)
        {
            if (target.Text.Length == 0)
            {
                target.Text = source.Text;
            }
        }

        [Fact]
        public void TextIsHandedOnAlongTheBindingsAndEachTargetIsReported()
        {
            TextBox radolan = Box("radolan"), historic = Box("historic"), realtime = Box("realtime");
            var updated = new List<object>();
            using (var mediator = new ValueInheritanceMediator())
            {
                mediator.BindTextControl(radolan, historic, (s, t) => t.Text = s.Text);
                mediator.BindTextControl(historic, realtime, AssignIfEmpty);
                mediator.ControlUpdated += (sender, e) => updated.Add(sender);
                mediator.Initialize();

                radolan.Text = @"C:\radar";

                Assert.Equal(@"C:\radar", historic.Text);
                Assert.Equal(@"C:\radar", realtime.Text);
                // Both targets are reported, with realtime first and historic second.
                Assert.Equal(new object[] { realtime, historic }, updated.ToArray());

                // Historic follows to C:\other, but realtime is no longer empty, so AssignIfEmpty
                // leaves it at C:\radar.
                radolan.Text = @"C:\other";
                Assert.Equal(@"C:\radar", realtime.Text);
            }
        }

        [Fact]
        public void CircularBindingsAreRefusedAndSharedTargetsAccepted()
        {
            TextBox a = Box("a"), b = Box("b"), c = Box("c"), d = Box("d");
            using (var mediator = new ValueInheritanceMediator())
            {
                mediator.BindTextControl(a, b, AssignIfEmpty);
                mediator.BindTextControl(b, c, AssignIfEmpty);
                // This binding closes the cycle. BindTextControl accepts it, and only Initialize
                // refuses it.
                mediator.BindTextControl(c, a, AssignIfEmpty);
                Assert.Throws<InvalidOperationException>(() => mediator.Initialize());
            }

            using (var mediator = new ValueInheritanceMediator())
            {
                mediator.BindTextControl(a, b, AssignIfEmpty);
                mediator.BindTextControl(a, c, AssignIfEmpty);
                mediator.BindTextControl(b, d, AssignIfEmpty);
                // D has two sources, b and c, without any cycle, so Initialize must not throw.
                mediator.BindTextControl(c, d, AssignIfEmpty);
                mediator.Initialize();
            }
        }
    }
}
