namespace VideoOS.Mobile.Portable.Interfaces
{
    /// <summary>
    /// A worker that a host starts and stops (the service's main thread, the muxer).
    /// </summary>
    public interface IControl
    {
        void Start();
        void Stop();
    }
}
