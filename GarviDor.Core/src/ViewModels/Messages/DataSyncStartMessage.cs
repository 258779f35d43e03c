/*
 * Messenger message carrying an int Type, which is 0 when the sender passes no value.
 */
using System;
using MvvmCross.Plugins.Messenger;

namespace GarviDor.Core.ViewModels.Messages
{
    public class DataSyncStartMessage : MvxMessage
    {
        public int Type { get; set; }

        public DataSyncStartMessage(object sender, int type = 0) : base(sender)
        {
            Type = type;
        }
    }
}
