/*
 * Event data carrying one integer, such as a wolf's data id or a level.
 */
using System;

namespace CalvaLio
{
    public class IntIdEventArgs : EventArgs
    {
        public IntIdEventArgs(int id)
        {
            ID = id;
        }

        public int ID { get; private set; }
    }
}
