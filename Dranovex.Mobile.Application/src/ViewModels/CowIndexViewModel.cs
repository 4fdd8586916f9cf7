/*
 * Wraps one CowIndex record as bindable display state for a herd list row. The first constructor
 * copies the cow's fields and works out, once, the visibility flags and header labels from the
 * barn-name setting and the dot-ID factor. The second constructor only stores its arguments in
 * private fields. SelectedIdentifier is the one input that can change afterwards, and its setter
 * recomputes ShowBnameOrFname. SearchBy, SelectedIdentifier, DisplayIdenfityNumber and
 * ShowBnameOrFname raise change notifications; the get-only properties stay fixed after
 * construction.
 */
using System;
using Newtonsoft.Json;
using NodaTime;
using Dranovex.Models.Herd;
using Dranovex.Mobile.Application.Extensions;
using Dranovex.Mobile.Application.Helpers.Tasks;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.CarePackages;
using ReproductionCode = Dranovex.Mobile.Data.Entities.ReproductionCode;
using CowType = Dranovex.Mobile.Data.Entities.CowType;


namespace Dranovex.Mobile.Application.ViewModels
{
	// ReSharper disable once InconsistentNaming
	public class CowIndexViewModel : BaseViewModel
	{
		/// <summary>
		/// Any positive value marks the row as coming from a source farm; zero or less hides the
		/// farm name.
		/// </summary>
		private int _dotIdFactor = 0;
        private string _searchBy;
        private string _selectedIdentifier;
        private string _displayIdenfityNumber;

		public CowIndexViewModel(CowIndex cowIndex, int dotIdFactor, bool showBname, string sourceFarmName = "", bool reverseDotId = false)
		{
			_dotIdFactor = dotIdFactor;
            Index = cowIndex;

            CowNumber = cowIndex.CowNumber;
            DisplayCowNumber = cowIndex.DisplayCowNumber;
			CowType = cowIndex.CowType;
			CowStatus = cowIndex.Status;
			ReproductionCode = cowIndex.ReproductionCode;
			CurrentLactation = cowIndex.CurrentLactation;
			CowName = cowIndex.CowName;

            // Only codes above the default and up to Dry are shown; the
            // comparison relies on the enum's numeric order.
            ShowReproductionCode = cowIndex.ReproductionCode > default(ReproductionCode) && cowIndex.ReproductionCode <= ReproductionCode.ConfirmedPregnantLatePregnant;
            // The barn name is used only when the setting is on and the name is non-empty, e.g.
            // showBname true with CowName null gives an empty string.
            AnimalProperty = showBname && !string.IsNullOrEmpty(CowName) ? CowName : string.Empty;
            // CurrentLactation is a byte, so only zero hides the lactation, e.g. a heifer at 0.
            ShowLactation = cowIndex.CurrentLactation > 0;
            ShowBname = showBname && !string.IsNullOrEmpty(CowName);
		    ShowSourceFarm = _dotIdFactor > 0;
		    SourceFarmName = sourceFarmName;
            // && binds tighter than ||, so a source farm always shows the name row, whatever
            // identifier is selected. At construction SelectedIdentifier is still null, so the
            // DotId check passes.
            ShowBnameOrFname = ShowBname && SelectedIdentifier != StandardItemNumber.DotId.ToString() || ShowSourceFarm;

            // Barn name wins over farm name when both apply; with neither the label is empty.
            DisplayNameLabel = ShowBname ? LocalizedResources.Herd_Header_BarnName : ShowSourceFarm ? LocalizedResources.Herd_Header_FarmName : string.Empty;
            // With a source farm the lactation column uses the lactation-number header instead of
            // the plain lactation header.
            LactLabel = ShowSourceFarm ? LocalizedResources.Herd_PrevLacts_LactationNumber : LocalizedResources.Herd_Header_Lactation;

            ReverseDotId = reverseDotId;
		}

        /// <summary>
        /// This overload fills only the private fields; every public property keeps its default,
        /// and Index stays null.
        /// </summary>
        public CowIndexViewModel(CowIndex cowIndex, int dotIdFactor, bool bnameEnabled, object sourceFarmName, bool reverseDotId)
        {
            _cowIndex = cowIndex;
            _dotIdFactor = dotIdFactor;
            _bnameEnabled = bnameEnabled;
            _sourceFarmName = sourceFarmName;
            _reverseDotId = reverseDotId;
        }

        public string SearchBy
        {
            get => _searchBy;
            set
            {
                // Notifies on every assignment, even when the value is unchanged.
                _searchBy = value; RaisePropertyChanged(() => SearchBy);
            }
        }
		public int CowNumber { get; }
		/// <summary>
		/// Settable, but the setter raises no change notification, so a bound view won't refresh on
		/// its own.
		/// </summary>
		public string DisplayCowNumber { get; set; }
		public CowType CowType { get; }
		public CowStatus CowStatus { get; }
		public ReproductionCode ReproductionCode { get; }
		public byte CurrentLactation { get; }
		public string CowName { get; }
	    /// <summary>
	    /// Combines status and type through a localized format string, and both parts are
	    /// recomputed on each read.
	    /// </summary>
	    public string StatusAndTypeDescription => string.Format(LocalizedResources.Cow_Type_And_Status, StatusDescription, CowTypeDescription);
		public string StatusDescription => CowStatus.ToDescriptiveString();
        public string ReproductionCodeDescription => ReproductionCode.ToDescriptiveName();

        public string CowTypeDescription => CowType.ToDescriptiveString();

        public string SelectedIdentifier
        {
            get => _selectedIdentifier;
            set
            {
                _selectedIdentifier = value;
                // Recomputed here because SelectedIdentifier can change after construction, unlike
                // ShowBname and ShowSourceFarm.
                ShowBnameOrFname = ShowBname && SelectedIdentifier != StandardItemNumber.DotId.ToString() || ShowSourceFarm;
                RaisePropertyChanged(() => SelectedIdentifier);
            }
        }
        public string DisplayIdenfityNumber
        {
            get => _displayIdenfityNumber;
            set
            {
                _displayIdenfityNumber = value; RaisePropertyChanged(() => DisplayIdenfityNumber);
            }
        }
		public bool ShowLactation { get; }
		public string AnimalProperty { get; }
		public bool ShowReproductionCode { get; }
		public bool ShowBname { get; }
	    public bool ShowSourceFarm { get; }
        public string SourceFarmName { get; }
        private bool _showBnameOrFname;
        /// <summary>
        /// Also settable from outside, and any later change to SelectedIdentifier overwrites the
        /// value set here.
        /// </summary>
        public bool ShowBnameOrFname
        {
            get => _showBnameOrFname;
            set
            {
                _showBnameOrFname = value; RaisePropertyChanged(() => ShowBnameOrFname);
            }
        }
        public string DisplayNameLabel { get; }
        public string LactLabel { get; }
        public bool ReverseDotId { get; }
        /// <summary>
        /// Holds the CowIndex given to the first constructor; it is internal, so only this assembly
        /// can read it.
        /// </summary>
        internal CowIndex Index { get; }
        /// <summary>
        /// These four are filled only by the second constructor, and the first leaves them at their
        /// defaults.
        /// </summary>
        private CowIndex _cowIndex;
        private bool _bnameEnabled;
        private object _sourceFarmName;
        private bool _reverseDotId;
    }
}
