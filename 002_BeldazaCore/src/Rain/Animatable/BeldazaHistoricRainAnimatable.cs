/*
 * Historic rain animation that uses the historic raster definition and treats any file system
 * error during the initial upload as fatal by rethrowing the first one, which makes the base load
 * abort its edit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Beldaza.Core.Animation.Animatables;
using FenteLio;

namespace Beldaza.Core.Rain.Animatable
{
    /// <summary>
    /// Represents historic-Animation behavior
    /// </summary>
    internal class BeldazaHistoricRainAnimatable : BeldazaStaticRainAnimatable
    {
        #region Validation
        protected override IBeldazaAnimatableDefinition CreateDefaultDefinition()
        {
            return new BeldazaHistoricRainRasterAnimatableDefinition { SettingsEngine = Application.Settings };
        }

        protected override void OnFileSystemExceptionsThrownDuringUploading(IList<Exception> exceptions)
        {
            // The base calls this only when the list is non-empty, so First always has an element;
            // any further exceptions are dropped.
            throw exceptions.First();
        }
        #endregion
    }
}
