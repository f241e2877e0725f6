/*
 * Detects circular chains among value links by control name. From each link's target it follows
 * every link whose source has that name, and fails as soon as a control repeats on the path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenteLio.MelvoMex;

namespace MelvoMex.Gui
{
    internal class ValueInheritanceMediatorValidator
    {
        public IEnumerable<IValueInheritanceBinding> Bindings { get; set; }
        ILookup<string, IValueInheritanceBinding> m_bindingsBySource;

        public void Validate()
        {
            // Controls are matched by Name, so two controls with the same name count as one. The
            // lookup lives only for the duration of Validate.
            m_bindingsBySource = Bindings.ToLookup(b => b.SourceControl.Name);
            try
            {
                foreach(var binding in Bindings)
                {
                    // Seeding the path with the source catches a chain leading back to it. For
                    // A->B and B->A: starting at A->B the path is {A, B}, and B's link targets A,
                    // which is already on it.
                    var usedTargets = new HashSet<string> { binding.SourceControl.Name };
                    if (IsPartOfCircular(binding, usedTargets))
                    {
                        throw new InvalidOperationException(
                            "It is not allowed to add cicular dependencies" +
                            Environment.NewLine +
                            String.Format("Failure for binding {0}->{1}", binding.SourceControl.Name, binding.TargetControl.Name));
                    }
                }
            }
            finally
            {
                m_bindingsBySource = null;
            }
        }

        private bool IsPartOfCircular(IValueInheritanceBinding controlBinding, HashSet<string> controlsUsed)
        {
            var targetControlName = controlBinding.TargetControl.Name;
            if (controlsUsed.Contains(targetControlName))
            {
                return true;
            }
            controlsUsed.Add(targetControlName);
            // Each branch gets its own copy of the path, so two branches that reach the same
            // control are not mistaken for a cycle.
            return m_bindingsBySource[targetControlName].Any(b => IsPartOfCircular(b, new HashSet<string>(controlsUsed)));
        }
    }
}
