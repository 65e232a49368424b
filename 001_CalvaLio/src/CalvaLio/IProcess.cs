using System;

namespace CalvaLio
{
    /// <summary>
    /// Finished is the callback for completion. ForceFinish lets the caller end the process early.
    /// </summary>
    public interface IProcess
    {
        Action Finished { get; set; }

        void Play();

        void ForceFinish();
    }
}
