/*
 * Backs a QR scan screen whose texts and scan kind are set through the parameter in Prepare. The
 * view then ends the screen in one of three ways. CompletedScan sends the scanned text, SkipScan
 * sends a skip notice, and CancelScan sends nothing. For the first two, SourceType picks the Join
 * or Submit message type, so each listener only hears about its own kind of scan. Every path
 * closes this view model through the navigation service after any message is published.
 */
using GarviDor.Core.ViewModels.Messages;
using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;

namespace GarviDor.Core.ViewModels.Common
{
    public class QRCodeScanViewModel : MvxViewModel<QRCodeScanViewModel.QRCodeScanParam>
    {
        protected readonly IMvxMessenger _messenger;

        string _viewTitle;
        string _description;
        string _skipLabel;

        /// <summary>
        /// Set only in Prepare. A completed or skipped scan is reported with the message type that
        /// matches this value.
        /// </summary>
        public DXScanTypes SourceType { get; private set; }

        public QRCodeScanViewModel(IMvxMessenger messenger)
        {
            _messenger = messenger;
        }

        /// <summary>
        /// Copies every field of the parameter. Each label setter raises a change notification, so
        /// bound views refresh.
        /// </summary>
        public override void Prepare(QRCodeScanParam param)
        {
            ViewTitle = param.viewTitle;
            Description = param.description;
            SkipLabel = param.skipLabel;
            SourceType = param.sourceType;
            base.Prepare();
        }

        public string ViewTitle
        {
            get => _viewTitle;
            set
            {
                _viewTitle = value;
                RaisePropertyChanged(() => ViewTitle);
            }
        }
        public string Description
        {
            get => _description;
            set
            {
                _description = value;
                RaisePropertyChanged(() => Description);
            }
        }

        public string SkipLabel
        {
            get => _skipLabel;
            set
            {
                _skipLabel = value;
                RaisePropertyChanged(() => SkipLabel);
            }
        }

        /// <summary>
        /// The caller fills these public fields and passes the object when it navigates here.
        /// </summary>
        public class QRCodeScanParam
        {
            public string viewTitle;
            public string description;
            public string skipLabel;
            public DXScanTypes sourceType;
        }

        /// <summary>
        /// Publishes the scanned text and then closes the screen. If SourceType is neither listed
        /// value, nothing is published but the screen still closes.
        /// </summary>
        public void CompletedScan(string qrCode)
        {
            switch (SourceType)
            {
                case DXScanTypes.Join:
                    _messenger.Publish(new QRCodeJoinScanCompletedMessage(this, qrCode));
                    break;
                case DXScanTypes.Submit:
                    _messenger.Publish(new QRCodeSubmitScanCompletedMessage(this, qrCode));
                    break;
            }
            Mvx.IoCProvider.Resolve<IMvxNavigationService>().Close(this);
        }

        /// <summary>
        /// Closes without publishing, so no listener learns the scan ended.
        /// </summary>
        public void CancelScan()
        {
            Mvx.IoCProvider.Resolve<IMvxNavigationService>().Close(this);
        }

        /// <summary>
        /// Same routing as CompletedScan, but the message carries no QR text.
        /// </summary>
        public void SkipScan()
        {
            switch (SourceType)
            {
                case DXScanTypes.Join:
                    _messenger.Publish(new QRCodeJoinScanSkipMessage(this));
                    break;
                case DXScanTypes.Submit:
                    _messenger.Publish(new QRCodeSubmitScanSkipMessage(this));
                    break;
            }
            Mvx.IoCProvider.Resolve<IMvxNavigationService>().Close(this);
        }
    }
}
