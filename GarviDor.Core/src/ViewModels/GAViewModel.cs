/*
 * Keeps a screen title passed in through navigation and one selected yes/no value, offered from a
 * fixed two-choice list. Both property setters raise change notifications for bindings, but Init
 * writes the title field directly and raises none.
 */
using System;
using System.Collections.Generic;

namespace GarviDor.Core.ViewModels
{
    using System;
    using System.Collections.Generic;
    using GarviDor.Core.Http;
    using GarviDor.Core.Manager;
    using GarviDor.Core.Utils;
    using MvvmCross.Core.ViewModels;

    public class GAViewModel : MvxViewModel
    {
        public IEnumerable<Boolean> GAItems;
        private Boolean _SelectedGAItem;
        private String _title;

        public void Init(string title)
        {
            this._title = title;
        }

        public Boolean SelectedGAItem
        {
            get { return _SelectedGAItem; }
            set
            {
                _SelectedGAItem = value;
                RaisePropertyChanged(() => SelectedGAItem);
            }
        }

        public String Title
        {
            get { return _title; }
            set
            {
                _title = value;
                RaisePropertyChanged(() => Title);
            }
        }

        public GAViewModel()
        {
            // The choices are always false then true, in that order, so index 0 is "off" and index
            // 1 is "on" for a bound picker.
            var list = new List<bool>();
            list.Add(false);
            list.Add(true);
            GAItems = list;
        }

    }
}
