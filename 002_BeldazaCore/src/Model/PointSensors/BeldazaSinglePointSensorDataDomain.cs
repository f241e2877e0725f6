/*
 * Data domain that holds a single point sensor. CreateNew makes the sensor and adds it to the
 * dataset. Save checks it before handing off to the base save.
 */
using FenteLio;
using MelvoMex.Gui;
using Beldaza.Core.Properties;
using System;

namespace Beldaza.Core.Model.PointSensors
{
    public class BeldazaSinglePointSensorDataDomain : BeldazaPointSensorDataDomain
    {
        public IBeldazaPointSensor PointSensor { get; set; }

        public void CreateNew()
        {
            PointSensor = CreatePointMeasurement();
            Dataset.Items.Add(PointSensor);
        }

        public override void Save()
        {
            // Calling Save before CreateNew, or before assigning PointSensor, throws.
            if (PointSensor == null)
            {
                throw new InvalidOperationException("No point measurement is initialized to store");
            }

            // The duplicate-name check runs before base.Save, so nothing is written when the name
            // clashes.
            if (UniqueNamesConstructor.IsNameDuplicated(PointSensor))
            {
                throw new ValidationException(Resources.DUPLICATED_NAME);
            }
            base.Save();            
        }
    }
}
