/*
 * A toolbar combobox that lets the user pick the raster data source (DX, Radolan or Cosmo) stored
 * in the extension's settings. When created, it fills the three items and binds them through a
 * mediator to the stored settings object. It then listens for selection changes. On a real change,
 * it adjusts the animation mode for the new source, applies and saves the settings, and stops any
 * running animation, telling the user that the change was critical.
 */
using System;
using System.Runtime.InteropServices;
using Beldaza.Extension.Prototypes;
using Beldaza.Extension.Properties;
using FenteLio;
using MelvoMex.Gui;
using ISmartApplicationContext = FenteLio.MelvoMex.ISmartApplicationContext;

namespace Beldaza.Extension.Controls
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None), Guid("9775DAE3-6077-4476-865D-9FFA9E07AB32"),
       ProgId("Beldaza.Extension.Controls.RasterDataSourceCombobox")]
    public sealed class BeldazaRasterDataSourceCombobox : BeldazaMxCombobox
    {
        public const string GUID = "9775DAE3-6077-4476-865D-9FFA9E07AB32";
        public const string PROG_ID = "Beldaza.Extension.Controls.RasterDataSourceCombobox";

        /// <summary>
        /// The mediator links the combobox to one settings item: it pushes the item's
        /// RasterDataSource into the selection and writes the selection back.
        /// </summary>
        private readonly DataItemControlMediator<IBeldazaSettingsVersion> m_mediator =
            new DataItemControlMediator<IBeldazaSettingsVersion>();

        /// <summary>
        /// Last handled selection index; it filters out events where the index has not actually
        /// changed.
        /// </summary>
        private int m_currentIndex;

        private IBeldazaSettings Settings
        {
            get { return Extension.Application.Settings; }
        }

        public BeldazaRasterDataSourceCombobox()
        {
            ResetCategory();
            ResetCaptionMessageTooltip();
            Name = "Beldaza.RasterDataSource";
        }

        public override void ResetCaptionMessageTooltip()
        {
            Tooltip = Caption = Message = Resources.BELDAZA_RASTER_DATA_SOURCE_COMMAND;
        }

        protected override void OnCreated()
        {
            base.OnCreated();
            // The items are cleared before adding, so calling OnCreated again does not duplicate
            // the three entries.
            m_combobox.Width = 120;
            m_combobox.Items.Clear();
            m_combobox.AddNamedItem(
                Beldaza.Core.Properties.Resources.
                    RASTER_DATA_SOURCE_DX, RasterDataSource.StaticDx);
            m_combobox.AddNamedItem(
                Beldaza.Core.Properties.Resources.
                    RASTER_DATA_SOURCE_RADOLAN, RasterDataSource.Radolan);
            m_combobox.AddNamedItem(
                Beldaza.Core.Properties.Resources.
                    RASTER_DATA_SOURCE_COSMO, RasterDataSource.Cosmo);


            // The first delegate shows the item's value in the combobox; the second casts the
            // selected value back to RasterDataSource and stores it on the item.
            m_mediator.BindKeyValueComboboxToProperty(m_combobox, (combo, item) =>
                                                                      {
                                                                          combo.SelectItemByValue(
                                                                              item.General.RasterDataSource);
                                                                      }, (combo, item) =>
                                                                             {
                                                                                 item.General.RasterDataSource =
                                                                                     (RasterDataSource)
                                                                                         combo.GetSelectedValue();
                                                                             });
            m_mediator.Initialize();
            // The stored settings become the bound item only after Initialize, so the combobox
            // starts on the saved source.
            m_mediator.CurrentItem = Settings.StoredSettings;
            // The index is recorded before the handler is attached, so the initial selection is
            // not treated as a user change.
            m_currentIndex = m_combobox.SelectedIndex;
            m_combobox.SelectedIndexChanged += PostSelectedIndexChanged;
        }

        private void PostSelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_combobox.SelectedIndex == m_currentIndex)
            {
                return;
            }

            m_currentIndex = m_combobox.SelectedIndex;
            try
            {
                //reset animation mode
                if (m_mediator.CurrentItem.General.RasterDataSource == RasterDataSource.Cosmo)
                {
                    m_mediator.CurrentItem.General.AnimationMode = AnimationMode.None;
                }

                if (m_mediator.CurrentItem.General.RasterDataSource == RasterDataSource.Radolan &&
                    m_mediator.CurrentItem.General.AnimationMode == AnimationMode.None)
                {
                    m_mediator.CurrentItem.General.AnimationMode = AnimationMode.Relative;
                }

                // The item is applied to the live settings before Save, so both the running
                // settings and the stored ones reflect the new source.
                Settings.Apply(m_mediator.CurrentItem);
                Settings.Save();
                IBeldazaAnimator animator = Application.Logics.Animator;
                // An animation that is already running is stopped, and the user is told once; if
                // nothing is animating, no message is shown.
                if (animator.IsAnimating)
                {
                    animator.StopAnimation();
                    Context.ShowInfoMessage(Resources.SETTINGS_CRITICAL_CHANGE_MESSAGE);
                }
            }
            catch (Exception ex)
            {
                Context.ShowErrorMessage(ex.ToString());
            }
        }
    }
}
