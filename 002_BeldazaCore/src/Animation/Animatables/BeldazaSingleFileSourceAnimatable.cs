/*
 * Base animatable that holds a single file service and requires it to be set before the inherited
 * validation runs.
 */
using System;
using FenteLio;

namespace Beldaza.Core.Animation.Animatables
{
    public abstract class BeldazaSingleFileSourceAnimatable : BeldazaAnimatable, IBeldazaSingleFileSourceAnimatable
    {
        #region Properties

        public IBeldazaFileService FileService { get; set; }

        #endregion

        /// <summary>
        /// The missing-service check runs before base.Validate, so that error is reported first.
        /// </summary>
        public override void Validate()
        {
            if (FileService == null)
            {
                throw new InvalidOperationException("FileService is not specified");
            }
            base.Validate();
        }

        protected BeldazaSingleFileSourceAnimatable()
        {
        }
    }
}
