/*
 * Event arguments that carry one untyped context object, which is null when the parameterless
 * constructor is used.
 */
using System;

namespace ValroTro.Aom.Events
{
    public class AddNewArgs : EventArgs
    {
        public object Context;
        public AddNewArgs() {}

        public AddNewArgs(object context)
        {
            Context = context;
        }
    }
}
