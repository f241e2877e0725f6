/*
 * Groups the animator, file service factory and diagrams, each created with the owning
 * application, and tears them down through the dispose pattern.
 */
using System;
using Beldaza.Core.Animation;
using Beldaza.Core.FileSystem;
using Beldaza.Core.Model.Diagram;
using FenteLio;

namespace Beldaza.Core
{
    /// <summary>
    /// Container for logics
    /// </summary>
    public class BeldazaApplicationLogics : IBeldazaApplicationLogics
    {
        public BeldazaApplicationLogics(IBeldazaApplication application)
        {
            Application = application;
            // Animator is the only publicly settable member, so it may be replaced after
            // construction; Dispose stops whichever one is current then.
            Animator = new BeldazaAnimator {Application = Application};
            FileServiceFactory = new BeldazaFileServiceFactory(application);
            Diagrams = new BeldazaDiagrams {Application = application};
        }

        ~BeldazaApplicationLogics()
        {
            Dispose(false);
        }

        public IBeldazaApplication Application { get; private set; }

        public IBeldazaAnimator Animator { get; set; }

        public IBeldazaFileServiceFactory FileServiceFactory { get; private set; }
        public IBeldazaDiagrams Diagrams { get; private set; }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// On explicit dispose the animation is stopped and the diagrams disposed, while the file
        /// service factory is only dropped. Either path clears all four references, so a repeated
        /// call skips the null-checked steps.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if(disposing)
            {
                GC.SuppressFinalize(this);

                if (Animator != null)
                {
                    Animator.StopAnimation();
                }

                if (Diagrams != null)
                {
                    Diagrams.Dispose();
                }
            }

            Animator = null;
            FileServiceFactory = null;
            Application = null;
            Diagrams = null;
        }
    }
}
