/*
 * Links a source and a target control, offering Initialize, disposal and a ControlUpdated event.
 */
using System;
using System.Windows.Forms;

namespace FenteLio.MelvoMex
{
    public interface IValueInheritanceBinding: IDisposable
    {
        Control SourceControl { get; set; }
        Control TargetControl { get; set; }
        void Initialize();
        event EventHandler ControlUpdated;
    }
}
