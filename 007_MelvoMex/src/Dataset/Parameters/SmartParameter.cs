/*
 * Base for parameters that have an ID. Changes raised by registered subparameters are passed on as
 * this parameter's own PropertyChanged, and the ID is used as the display text.
 */
using System;
using ESRI.ArcGIS.Geodatabase;
using FenteLio.MelvoMex;
using MelvoMex.Utils;

namespace MelvoMex.Dataset.Parameters
{
    public abstract class SmartParameter : SmartParameterBuffer, ISmartParameter
    {
        public abstract string ID { get; }
        public abstract void AssignId(string newId);

        protected SmartParameter(ISmartRow row) : base(row)
        {
            Row = row;
        }

        protected SmartParameter(IRowBuffer esriRow, IDatabaseElement element) : base(esriRow, element)
        {
        }


        /// <summary>
        /// Once registered, any property change of the subparameter is reported as a change of this
        /// parameter. No unregistering is offered.
        /// </summary>
        protected void RegisterDependentSubparameter(ISmartParameterBuffer subparameter)
        {
            subparameter.PropertyChanged += OnSubparameterPropertyChanged;
        }

        void OnSubparameterPropertyChanged(object sender, EventArgs e)
        {
            OnPropertyChanged();
        }

        public override string ToString()
        {
            return ID;
        }
    }
}
