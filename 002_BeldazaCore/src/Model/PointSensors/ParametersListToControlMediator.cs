/*
 * Links a parameter list to a per-item control mediator. Changing the list's current item repoints
 * the controls, and changing an item's property refreshes them. ItemControlsMediator must be set
 * before Initialize.
 */
using FenteLio.MelvoMex;
using MelvoMex.Gui;
using System;

namespace Beldaza.Core.Model.PointSensors
{
    public class ParametersListToControlMediator<T> : ParametersListMediator<T> where T : class, ISmartParameter
    {
        public DataItemControlMediator<T> ItemControlsMediator { get; set; }

        public override void Initialize()
        {
            // The item mediator is initialized before the base list mediator.
            ItemControlsMediator.Initialize();
            base.Initialize();
        }

        protected override void OnListItemPropertyChanged(object sender, EventArgs e)
        {
            ItemControlsMediator.UpdateControlValues();
        }

        protected override void OnListItemChanged(object sender, EventArgs e)
        {
            ItemControlsMediator.CurrentItem = CurrentItem;            
        }
    }
}
