/*
 * Pairs a fragment type with the MvvmCross request for its view model.
 */
using System;
using MvvmCross.ViewModels;

namespace GarviDor.Droid.Views
{
    public class FragmentViewModelSet
    {
        public Type FragmentType { get; set; }

        public MvxViewModelRequest ViewModelRequest { get; set; }
    }
}
