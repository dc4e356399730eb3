/*
 * Pairs a WPF dialog with a view model that edits one TprmkDirectoryItem. The window takes the
 * view model as its data context and turns each CloseRequested event into its DialogResult. On
 * Confirm, the view model checks its fields in a fixed order; ToResult then rebuilds an item from
 * them. Decimal fields travel as text: ToString formats them and TryParseNullableDecimal reads
 * them back, with blank text meaning no value. Verification type and organization are required.
 * The qualification, group and place lists start with a blank Id 0 entry that stands for none.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace ZALNOREL
{
    public partial class TprmkEditWindow : Window
    {
        internal TprmkEditWindow(TprmkEditWindowViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
            // Subscribing here means every CloseRequested this view model raises closes this
            // window.
            viewModel.CloseRequested += ViewModelOnCloseRequested;
        }

        /// <summary>
        /// WPF accepts a DialogResult only on a window opened with ShowDialog and throws
        /// InvalidOperationException otherwise; true comes from a passing Confirm and false from
        /// Cancel.
        /// </summary>
        private void ViewModelOnCloseRequested(object sender, bool? dialogResult)
        {
            DialogResult = dialogResult;
            Close();
        }
    }

    internal sealed class TprmkEditWindowViewModel : ObservableObject
    {
        /// <summary>
        /// Rows searched for duplicates in Confirm; an empty array replaces null.
        /// </summary>
        private readonly IReadOnlyList<TprmkDirectoryItem> _existingItems;
        private string _costText;
        private string _extraCostText;
        private int _groupId;
        private int _organizationId;
        private int _placeId;
        private int _qualificationId;
        private string _rushMarkupText;
        private string _timeNormCode;
        private string _timeNormHoursText;
        private string _normDocHoursText;
        private string _validationMessage;
        private string _verificationCode;
        private int _verificationTypeId;
        private string _verifierCountText;

        public TprmkEditWindowViewModel(
            TprmkDirectoryItem seed,
            bool isNew,
            IReadOnlyList<TprmkDirectoryItem> existingItems,
            TypeSizeDirectoryService service)
        {
            var item = seed ?? new TprmkDirectoryItem();
            _existingItems = existingItems ?? Array.Empty<TprmkDirectoryItem>();
            Id = item.Id;
            TypeSizeId = item.TypeSizeId;
            IsNew = isNew;

            // Verification types and organizations get no blank entry, because Confirm rejects an
            // Id of 0 or less for both. The three optional lists go through WithEmpty instead.
            VerificationTypes = service.LoadSpvdmkReferences();
            Organizations = service.LoadFrpdReferences();
            Qualifications = WithEmpty(service.LoadSpkvReferences());
            Groups = WithEmpty(service.LoadGrsiReferences());
            Places = WithEmpty(service.LoadSpmpobReferences());

            VerificationTypeId = item.VerificationTypeId;
            OrganizationId = item.OrganizationId;
            // Null optional Ids select the blank Id 0 entry.
            QualificationId = item.QualificationId ?? 0;
            GroupId = item.GroupId ?? 0;
            PlaceId = item.PlaceId ?? 0;
            // Decimals become text with at most two decimals, and null becomes an empty field.
            CostText = ToString(item.Cost);
            ExtraCostText = ToString(item.ExtraCost);
            RushMarkupText = ToString(item.RushMarkup);
            TimeNormHoursText = ToString(item.TimeNormHours);
            NormDocHoursText = ToString(item.NormDocHours);
            TimeNormCode = item.TimeNormCode ?? string.Empty;
            VerificationCode = item.VerificationCode ?? string.Empty;
            VerifierCountText = item.VerifierCount.ToString();

            ConfirmCommand = new RelayCommand(Confirm);
            CancelCommand = new RelayCommand(Cancel);
        }

        public event EventHandler<bool?> CloseRequested;

        public System.Windows.Input.ICommand CancelCommand { get; private set; }

        public System.Windows.Input.ICommand ConfirmCommand { get; private set; }

        public IReadOnlyList<DirectoryLookupItem> VerificationTypes { get; private set; }

        public IReadOnlyList<DirectoryLookupItem> Organizations { get; private set; }

        public IReadOnlyList<DirectoryLookupItem> Qualifications { get; private set; }

        public IReadOnlyList<DirectoryLookupItem> Groups { get; private set; }

        public IReadOnlyList<DirectoryLookupItem> Places { get; private set; }

        public int Id { get; private set; }

        public bool IsNew { get; private set; }

        public int TypeSizeId { get; private set; }

        public int VerificationTypeId
        {
            get { return _verificationTypeId; }
            set { SetProperty(ref _verificationTypeId, value); }
        }

        public int OrganizationId
        {
            get { return _organizationId; }
            set { SetProperty(ref _organizationId, value); }
        }

        public int QualificationId
        {
            get { return _qualificationId; }
            set { SetProperty(ref _qualificationId, value); }
        }

        public int GroupId
        {
            get { return _groupId; }
            set { SetProperty(ref _groupId, value); }
        }

        public int PlaceId
        {
            get { return _placeId; }
            set { SetProperty(ref _placeId, value); }
        }

        public string CostText
        {
            get { return _costText; }
            set { SetProperty(ref _costText, value); }
        }

        public string ExtraCostText
        {
            get { return _extraCostText; }
            set { SetProperty(ref _extraCostText, value); }
        }

        public string RushMarkupText
        {
            get { return _rushMarkupText; }
            set { SetProperty(ref _rushMarkupText, value); }
        }

        public string TimeNormHoursText
        {
            get { return _timeNormHoursText; }
            set { SetProperty(ref _timeNormHoursText, value); }
        }

        public string NormDocHoursText
        {
            get { return _normDocHoursText; }
            set { SetProperty(ref _normDocHoursText, value); }
        }

        public string TimeNormCode
        {
            get { return _timeNormCode; }
            set { SetProperty(ref _timeNormCode, value); }
        }

        public string VerificationCode
        {
            get { return _verificationCode; }
            set { SetProperty(ref _verificationCode, value); }
        }

        public string VerifierCountText
        {
            get { return _verifierCountText; }
            set { SetProperty(ref _verifierCountText, value); }
        }

        public string Title
        {
            get { return IsNew ? "\u041d\u043e\u0432\u044b\u0439 \u0440\u0435\u0433\u043b\u0430\u043c\u0435\u043d\u0442 \u041c\u041a" : "\u0420\u0435\u0434\u0430\u043a\u0442\u0438\u0440\u043e\u0432\u0430\u043d\u0438\u0435 \u0440\u0435\u0433\u043b\u0430\u043c\u0435\u043d\u0442\u0430 \u041c\u041a"; }
        }

        public string ValidationMessage
        {
            get { return _validationMessage; }
            private set { SetProperty(ref _validationMessage, value); }
        }

        /// <summary>
        /// Optional selections of 0 or less become null, and each decimal text goes through
        /// ParseNullableDecimal, so blank text gives null. VerifierCountText goes through
        /// int.Parse, which throws on null or non-integer text. This method therefore succeeds only
        /// once the checks in Confirm pass.
        /// </summary>
        public TprmkDirectoryItem ToResult()
        {
            return new TprmkDirectoryItem
            {
                Id = Id,
                TypeSizeId = TypeSizeId,
                VerificationTypeId = VerificationTypeId,
                OrganizationId = OrganizationId,
                QualificationId = QualificationId <= 0 ? (int?)null : QualificationId,
                GroupId = GroupId <= 0 ? (int?)null : GroupId,
                PlaceId = PlaceId <= 0 ? (int?)null : PlaceId,
                Cost = ParseNullableDecimal(CostText),
                ExtraCost = ParseNullableDecimal(ExtraCostText),
                RushMarkup = ParseNullableDecimal(RushMarkupText),
                TimeNormHours = ParseNullableDecimal(TimeNormHoursText),
                NormDocHours = ParseNullableDecimal(NormDocHoursText),
                TimeNormCode = Normalize(TimeNormCode),
                VerificationCode = Normalize(VerificationCode),
                VerifierCount = int.Parse(VerifierCountText.Trim())
            };
        }

        private void Cancel(object parameter)
        {
            RaiseCloseRequested(false);
        }

        /// <summary>
        /// Checks run in order and stop at the first failure, so only that message is shown; the
        /// dialog closes only when every check passes. The decimal fields are parsed here only to
        /// test them, and ToResult parses them again.
        /// </summary>
        private void Confirm(object parameter)
        {
            if (VerificationTypeId <= 0)
            {
                ValidationMessage = "\u0423\u043a\u0430\u0436\u0438\u0442\u0435 \u0432\u0438\u0434 \u041c\u041a.";
                return;
            }

            if (OrganizationId <= 0)
            {
                ValidationMessage = "\u0423\u043a\u0430\u0436\u0438\u0442\u0435 \u043e\u0440\u0433\u0430\u043d\u0438\u0437\u0430\u0446\u0438\u044e/\u043f\u043e\u0434\u0440\u0430\u0437\u0434\u0435\u043b\u0435\u043d\u0438\u0435.";
                return;
            }

            int verifierCount;
            // Null counts as empty and fails; unlike the decimal fields, the verifier count may
            // not be blank.
            if (!int.TryParse((VerifierCountText ?? string.Empty).Trim(), out verifierCount))
            {
                ValidationMessage = "\u041a\u043e\u043b\u0438\u0447\u0435\u0441\u0442\u0432\u043e \u043f\u043e\u0432\u0435\u0440\u0438\u0442\u0435\u043b\u0435\u0439 \u0434\u043e\u043b\u0436\u043d\u043e \u0431\u044b\u0442\u044c \u0446\u0435\u043b\u044b\u043c \u0447\u0438\u0441\u043b\u043e\u043c.";
                return;
            }

            // Shared by all five decimal checks; its value is thrown away.
            decimal? ignored;
            if (!TryParseNullableDecimal(CostText, out ignored))
            {
                ValidationMessage = "\u0421\u0442\u043e\u0438\u043c\u043e\u0441\u0442\u044c \u0434\u043e\u043b\u0436\u043d\u0430 \u0431\u044b\u0442\u044c \u0447\u0438\u0441\u043b\u043e\u043c.";
                return;
            }

            if (!TryParseNullableDecimal(ExtraCostText, out ignored))
            {
                ValidationMessage = "\u0414\u043e\u043f\u043e\u043b\u043d\u0438\u0442\u0435\u043b\u044c\u043d\u0430\u044f \u0441\u0442\u043e\u0438\u043c\u043e\u0441\u0442\u044c \u0434\u043e\u043b\u0436\u043d\u0430 \u0431\u044b\u0442\u044c \u0447\u0438\u0441\u043b\u043e\u043c.";
                return;
            }

            if (!TryParseNullableDecimal(RushMarkupText, out ignored))
            {
                ValidationMessage = "\u041d\u0430\u0446\u0435\u043d\u043a\u0430 \u0437\u0430 \u0441\u0440\u043e\u0447\u043d\u043e\u0441\u0442\u044c \u0434\u043e\u043b\u0436\u043d\u0430 \u0431\u044b\u0442\u044c \u0447\u0438\u0441\u043b\u043e\u043c.";
                return;
            }

            if (!TryParseNullableDecimal(TimeNormHoursText, out ignored))
            {
                ValidationMessage = "\u041d\u043e\u0440\u043c\u0430 \u0432\u0440\u0435\u043c\u0435\u043d\u0438 \u0434\u043e\u043b\u0436\u043d\u0430 \u0431\u044b\u0442\u044c \u0447\u0438\u0441\u043b\u043e\u043c.";
                return;
            }

            if (!TryParseNullableDecimal(NormDocHoursText, out ignored))
            {
                ValidationMessage = "\u041d\u043e\u0440\u043c\u0430 \u0432\u0440\u0435\u043c\u0435\u043d\u0438 \u043f\u043e \u041d\u0414 \u0434\u043e\u043b\u0436\u043d\u0430 \u0431\u044b\u0442\u044c \u0447\u0438\u0441\u043b\u043e\u043c.";
                return;
            }

            // The limit applies to the trimmed text, so "  AB12  " counts as 4 characters, and an
            // empty code passes.
            var timeNormCode = Normalize(TimeNormCode);
            if (!string.IsNullOrWhiteSpace(timeNormCode) && timeNormCode.Length > 7)
            {
                ValidationMessage = string.Format("\u041a\u043e\u0434 \u043d\u043e\u0440\u043c\u044b \u043d\u0435 \u0434\u043e\u043b\u0436\u0435\u043d \u043f\u0440\u0435\u0432\u044b\u0448\u0430\u0442\u044c {0} \u0441\u0438\u043c\u0432\u043e\u043b\u043e\u0432.", 7);
                return;
            }

            var verificationCode = Normalize(VerificationCode);
            if (!string.IsNullOrWhiteSpace(verificationCode) && verificationCode.Length > 15)
            {
                ValidationMessage = string.Format("\u041a\u043e\u0434 \u043f\u043e\u0432\u0435\u0440\u043a\u0438 \u043d\u0435 \u0434\u043e\u043b\u0436\u0435\u043d \u043f\u0440\u0435\u0432\u044b\u0448\u0430\u0442\u044c {0} \u0441\u0438\u043c\u0432\u043e\u043b\u043e\u0432.", 15);
                return;
            }

            // Records match on verification type, organization, group and place, with a group or
            // place of 0 or less compared as null. Qualification, costs, hours and codes take no
            // part. The record with the edited Id is skipped, so an existing record does not clash
            // with itself.
            var duplicate = _existingItems.FirstOrDefault(item =>
                item != null &&
                item.Id != Id &&
                item.VerificationTypeId == VerificationTypeId &&
                item.OrganizationId == OrganizationId &&
                item.GroupId == (GroupId <= 0 ? (int?)null : GroupId) &&
                item.PlaceId == (PlaceId <= 0 ? (int?)null : PlaceId));

            if (duplicate != null)
            {
                ValidationMessage = "\u0422\u0430\u043a\u043e\u0439 \u0440\u0435\u0433\u043b\u0430\u043c\u0435\u043d\u0442 \u041c\u041a \u0443\u0436\u0435 \u0441\u0443\u0449\u0435\u0441\u0442\u0432\u0443\u0435\u0442 \u0434\u043b\u044f \u0432\u044b\u0431\u0440\u0430\u043d\u043d\u043e\u0433\u043e \u0442\u0438\u043f\u043e\u0440\u0430\u0437\u043c\u0435\u0440\u0430.";
                return;
            }

            ValidationMessage = string.Empty;
            RaiseCloseRequested(true);
        }

        /// <summary>
        /// A null source yields a list holding only the blank Id 0 entry.
        /// </summary>
        private static IReadOnlyList<DirectoryLookupItem> WithEmpty(IReadOnlyList<DirectoryLookupItem> source)
        {
            return new DirectoryLookupItem[]
            {
                new DirectoryLookupItem { Id = 0, Name = string.Empty }
            }.Concat(source ?? Array.Empty<DirectoryLookupItem>()).ToList();
        }

        private static string Normalize(string value)
        {
            return string.IsNullOrWhiteSpace(value) ? string.Empty : value.Trim();
        }

        /// <summary>
        /// "0.##" keeps at most two decimals and drops trailing zeros. For example, 12.50 shows as
        /// "12.5", 7.00 as "7" and 3.456 as "3.46". A value with more decimals therefore comes back
        /// rounded from ToResult once confirmed. Formatting and decimal.TryParse both use the
        /// current culture.
        /// </summary>
        private static string ToString(decimal? value)
        {
            return value.HasValue ? value.Value.ToString("0.##") : string.Empty;
        }

        /// <summary>
        /// Unparseable text also becomes null here, just like blank text; only the checks in
        /// Confirm tell the two apart.
        /// </summary>
        private static decimal? ParseNullableDecimal(string value)
        {
            decimal? parsed;
            return TryParseNullableDecimal(value, out parsed) ? parsed : null;
        }

        /// <summary>
        /// Null, empty or whitespace text gives true and null. Text that decimal.TryParse accepts
        /// after trimming gives true and the value. Anything else gives false and null. For
        /// example, " 1.5 " gives 1.5 under a culture whose decimal separator is a period.
        /// </summary>
        private static bool TryParseNullableDecimal(string value, out decimal? result)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                result = null;
                return true;
            }

            decimal parsed;
            if (decimal.TryParse(value.Trim(), out parsed))
            {
                result = parsed;
                return true;
            }

            result = null;
            return false;
        }

        private void RaiseCloseRequested(bool? dialogResult)
        {
            // The local copy keeps an unsubscribe between the null check and the call from leaving
            // a null delegate to invoke.
            var handler = CloseRequested;
            if (handler != null)
            {
                handler(this, dialogResult);
            }
        }
    }
}
