using System;

namespace DraraLio
{
    /// <summary>
    /// What a Call callback gets: the milliseconds since its last run and the argument it was added with.
    /// </summary>
    interface ICallItem
    {
        int passTime { get; }

        object arg { get; }
    }
}
