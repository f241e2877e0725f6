/*
 * Uses the raster event processor and raster single-file uploader, and overrides calculator setup
 * to initialize every rain calculator from the first file's raster before the batch loop. The
 * first file passes through the event processor and is cleaned up afterwards, even if setup
 * throws.
 */
using Beldaza.Core.FileSystem.Raster;
using FenteLio;
using FenteLio.MelvoMex;

namespace Beldaza.Core.Diagrams.Data
{
    class BeldazaDiagramRasterDataBatchUploader : BeldazaDiagramDataBatchUploader
    {
        public BeldazaDiagramRasterDataBatchUploader()
        {
            EventProcessor = new BeldazaRasterFileChangeEventProcessor();
            SingleFileUploader = new BeldazaDiagramRasterDataUploader();
        }

        protected override void InitializeRainCalculators(IBeldazaFileName filename)
        {
            IBeldazaFileName eventProcessedFileName = EventProcessor.ProcessCreated(filename);
            try
            {
                using (var creator = new BeldazaDiagramRasterDataCreator(eventProcessedFileName))
                {
                    // InitializeCalculators runs before Calculators is read, because it builds
                    // that list.
                    DiagramBuffer.InitializeCalculators();
                    
                    // The progress bar is split into two shares; calculator setup takes one,
                    // stepping once per calculator.
                    ProgressBar.PrepareSimpleTaskSharing(2);
                    using (ISmartProgressBar calculatorInitProgressBar = ProgressBar.CreateShareCoverer())
                    {
                        calculatorInitProgressBar.Initialize("Initializing rain calculators", DiagramBuffer.Calculators.Count);
                        foreach (var calculator in DiagramBuffer.Calculators)
                        {
                            calculator.Initialize(creator.Raster);
                            calculatorInitProgressBar.Step();
                        }
                    }
                }
            }
            finally
            {
                EventProcessor.CleanUpCreated(eventProcessedFileName);
            }
        }
    }
}
