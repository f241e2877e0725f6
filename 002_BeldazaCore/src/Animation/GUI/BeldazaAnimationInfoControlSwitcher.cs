/*
 * Changes the progress control on display: UpdateProgressor hands the progressor to
 * ContainerControl, which must be assigned first.
 */
using FenteLio;

namespace Beldaza.Core.Animation.GUI
{
    public class BeldazaAnimationInfoControlSwitcher
    {

        public IBeldazaApplication Application { get; set; }

        public BeldazaAnimationInfoControlContainer ContainerControl { get; set; }
       
        public void UpdateProgressor(IBeldazaAnimatableProgressor progressor)
        {
            ContainerControl.Progressor = progressor;
        }
    }
}
