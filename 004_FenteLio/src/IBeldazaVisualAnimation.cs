namespace FenteLio
{
    /// <summary>
    /// Plays the rain rasters in the host's time animation.
    /// </summary>
    public interface IBeldazaVisualAnimation
    {
        void Play();
        void Pause();
        void Stop();
        bool IsAnimationPaused { get; }
        IBeldazaAnimationFrame GetCurrentAnimationFrame();
    }
}
