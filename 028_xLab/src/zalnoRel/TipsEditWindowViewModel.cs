/*
 * Edits one type record through form fields. The constructor loads four lookup lists and turns the
 * seed's values into form values: nullable ids become 0, nullable numbers become text and null
 * strings become empty. Confirm checks the two required lookups, the type name, numeric text and
 * length limits, then the uniqueness of the type name under the chosen instrument name. It raises
 * CloseRequested with true only if every check passes. ToResult converts the form back: 0 ids
 * become null, blank or unparsable text becomes a null number, and strings are trimmed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace ZALNOREL
{
    internal sealed class TipsEditWindowViewModel : ObservableObject
    {
        private readonly IReadOnlyList<TipsDirectoryItem> _existingItems;
        private int _categoryId;
        private int _designId;
        private int _instrumentNameId;
        private bool? _isMkPrimaryOnly;
        private bool? _isSpecialPurpose;
        private int _measurementAreaId;
        private string _metrControlCode;
        private string _notes;
        private string _registryPeriodMonthsText;
        private string _registryTypeNumber;
        private string _serviceLifeYearsText;
        private string _typeName;
        private string _validationMessage;
        private string _vniimsTypeCodeText;

        public TipsEditWindowViewModel(TipsDirectoryItem seed, bool isNew, IReadOnlyList<TipsDirectoryItem> existingItems, TypeSizeDirectoryService service)
        {
            TipsDirectoryItem item = seed ?? new TipsDirectoryItem();

            // A null list becomes empty, so no duplicate is ever found.
            _existingItems = existingItems ?? Array.Empty<TipsDirectoryItem>();

            Id = item.Id;
            IsNew = isNew;

            // The service must be non-null. Only the two optional lists get a blank entry;
            // measurement area and instrument name are required and have none.
            MeasurementAreas = service.LoadSpoiReferences();
            InstrumentNames = service.LoadSpnmtpReferences();
            // WithEmpty puts an entry with Id 0 first so an optional value can be cleared;
            // ToResult turns 0 back into null.
            Categories = WithEmpty(service.LoadSpktReferences());
            Designs = WithEmpty(service.LoadSpkiReferences());

            MeasurementAreaId = item.MeasurementAreaId;
            InstrumentNameId = item.InstrumentNameId;
            // A null id maps to 0 so the blank entry is preselected.
            CategoryId = item.CategoryId ?? 0;
            DesignId = item.DesignId ?? 0;
            TypeName = item.TypeName ?? string.Empty;
            // Numbers are held as text so the form can hold bad input until Confirm rejects it;
            // null becomes empty text.
            ServiceLifeYearsText = item.ServiceLifeYears.HasValue ? item.ServiceLifeYears.Value.ToString() : string.Empty;
            RegistryPeriodMonthsText = item.RegistryPeriodMonths.HasValue ? item.RegistryPeriodMonths.Value.ToString() : string.Empty;
            RegistryTypeNumber = item.RegistryTypeNumber ?? string.Empty;
            VniimsTypeCodeText = item.VniimsTypeCode.HasValue ? item.VniimsTypeCode.Value.ToString() : string.Empty;
            MetrControlCode = item.MetrControlCode ?? string.Empty;
            Notes = item.Notes ?? string.Empty;
            // Both flags stay three-state, so null passes through unchanged.
            IsSpecialPurpose = item.IsSpecialPurpose;
            IsMkPrimaryOnly = item.IsMkPrimaryOnly;

            ConfirmCommand = new RelayCommand(Confirm);
            CancelCommand = new RelayCommand(Cancel);
        }

        public event EventHandler<bool?> CloseRequested;

        public ICommand CancelCommand { get; private set; }
        public IReadOnlyList<DirectoryLookupItem> Categories { get; private set; }

        public ICommand ConfirmCommand { get; private set; }
        public IReadOnlyList<DirectoryLookupItem> Designs { get; private set; }

        public int Id { get; private set; }
        public IReadOnlyList<DirectoryLookupItem> InstrumentNames { get; private set; }
        public bool IsNew { get; private set; }
        public IReadOnlyList<DirectoryLookupItem> MeasurementAreas { get; private set; }

        public int MeasurementAreaId
        {
            get => _measurementAreaId;
            set => SetProperty(ref _measurementAreaId, value);
        }

        public int InstrumentNameId
        {
            get => _instrumentNameId;
            set => SetProperty(ref _instrumentNameId, value);
        }

        public int CategoryId
        {
            get => _categoryId;
            set => SetProperty(ref _categoryId, value);
        }

        public int DesignId
        {
            get => _designId;
            set => SetProperty(ref _designId, value);
        }

        public string TypeName
        {
            get => _typeName;
            set => SetProperty(ref _typeName, value);
        }

        public string ServiceLifeYearsText
        {
            get => _serviceLifeYearsText;
            set => SetProperty(ref _serviceLifeYearsText, value);
        }

        public string RegistryPeriodMonthsText
        {
            get => _registryPeriodMonthsText;
            set => SetProperty(ref _registryPeriodMonthsText, value);
        }

        public string RegistryTypeNumber
        {
            get => _registryTypeNumber;
            set => SetProperty(ref _registryTypeNumber, value);
        }

        public string VniimsTypeCodeText
        {
            get => _vniimsTypeCodeText;
            set => SetProperty(ref _vniimsTypeCodeText, value);
        }

        public string MetrControlCode
        {
            get => _metrControlCode;
            set => SetProperty(ref _metrControlCode, value);
        }

        public string Notes
        {
            get => _notes;
            set => SetProperty(ref _notes, value);
        }

        public bool? IsSpecialPurpose
        {
            get => _isSpecialPurpose;
            set => SetProperty(ref _isSpecialPurpose, value);
        }

        public bool? IsMkPrimaryOnly
        {
            get => _isMkPrimaryOnly;
            set => SetProperty(ref _isMkPrimaryOnly, value);
        }

        public string Title => IsNew ? "Новый тип СИ" : "Редактирование типа СИ";

        public string ValidationMessage
        {
            get => _validationMessage;
            private set => SetProperty(ref _validationMessage, value);
        }

        /// <summary>
        /// ToResult does not validate. "abc" in a numeric field silently becomes null, " 12 "
        /// becomes 12, and blank strings come back as empty rather than null.
        /// </summary>
        public TipsDirectoryItem ToResult()
        {
            return new TipsDirectoryItem
            {
                Id = Id,
                MeasurementAreaId = MeasurementAreaId,
                InstrumentNameId = InstrumentNameId,
                CategoryId = CategoryId <= 0 ? (int?)null : CategoryId,
                DesignId = DesignId <= 0 ? (int?)null : DesignId,
                TypeName = Normalize(TypeName),
                ServiceLifeYears = ParseNullableInt(ServiceLifeYearsText),
                RegistryPeriodMonths = ParseNullableInt(RegistryPeriodMonthsText),
                RegistryTypeNumber = Normalize(RegistryTypeNumber),
                VniimsTypeCode = ParseNullableInt(VniimsTypeCodeText),
                MetrControlCode = Normalize(MetrControlCode),
                Notes = Normalize(Notes),
                IsSpecialPurpose = IsSpecialPurpose,
                IsMkPrimaryOnly = IsMkPrimaryOnly
            };
        }

        private void Cancel(object parameter)
        {
            RaiseCloseRequested(false);
        }

        private void Confirm(object parameter)
        {
            // Checks run in a fixed order, and the first failure sets the only message shown.
            if (MeasurementAreaId <= 0)
            {
                ValidationMessage = "Укажите область измерений.";
                return;
            }

            if (InstrumentNameId <= 0)
            {
                ValidationMessage = "Укажите наименование типа СИ.";
                return;
            }

            // Length is measured after trimming, so surrounding spaces do not count toward the 160
            // limit.
            string normalizedTypeName = Normalize(TypeName);
            if (string.IsNullOrWhiteSpace(normalizedTypeName))
            {
                ValidationMessage = "Укажите тип СИ.";
                return;
            }

            if (normalizedTypeName.Length > 160)
            {
                ValidationMessage = string.Format("Тип СИ не должен превышать {0} символов.", 160);
                return;
            }

            int? parsedServiceLifeYears;
            // Blank text is accepted as null. The parsed values are discarded here because
            // ToResult parses the text again.
            if (!TryParseNullableInt(ServiceLifeYearsText, out parsedServiceLifeYears))
            {
                ValidationMessage = "Срок службы должен быть целым числом.";
                return;
            }

            int? parsedRegistryPeriodMonths;
            if (!TryParseNullableInt(RegistryPeriodMonthsText, out parsedRegistryPeriodMonths))
            {
                ValidationMessage = "МПИ по Госреестру должен быть целым числом.";
                return;
            }

            int? parsedVniimsTypeCode;
            if (!TryParseNullableInt(VniimsTypeCodeText, out parsedVniimsTypeCode))
            {
                ValidationMessage = "Код ВНИИМС должен быть целым числом.";
                return;
            }

            string normalizedRegistryTypeNumber = Normalize(RegistryTypeNumber);
            // The registry number is optional; only a non-blank value is limited to 8 characters
            // after trimming.
            if (!string.IsNullOrWhiteSpace(normalizedRegistryTypeNumber) && normalizedRegistryTypeNumber.Length > 8)
            {
                ValidationMessage = string.Format("Номер по Госреестру не должен превышать {0} символов.", 8);
                return;
            }

            string normalizedMetrControlCode = Normalize(MetrControlCode);
            // The control code is optional and limited to 11 characters after trimming.
            if (!string.IsNullOrWhiteSpace(normalizedMetrControlCode) && normalizedMetrControlCode.Length > 11)
            {
                ValidationMessage = string.Format("Код АИС \"Метрконтроль\" не должен превышать {0} символов.", 11);
                return;
            }

            // A duplicate is a different Id with the same InstrumentNameId whose trimmed type name
            // matches ignoring case. " ABC-1" and "abc-1" collide under one name, but the same
            // text under another InstrumentNameId is allowed.
            TipsDirectoryItem duplicate = _existingItems
                .FirstOrDefault(item => item != null
                                        && item.Id != Id
                                        && item.InstrumentNameId == InstrumentNameId
                                        && string.Equals(Normalize(item.TypeName), normalizedTypeName, StringComparison.OrdinalIgnoreCase));

            if (duplicate != null)
            {
                ValidationMessage = string.Format("Тип СИ \"{0}\" уже существует для выбранного наименования типа СИ.", normalizedTypeName);
                return;
            }

            ValidationMessage = string.Empty;
            RaiseCloseRequested(true);
        }

        private static IReadOnlyList<DirectoryLookupItem> WithEmpty(IReadOnlyList<DirectoryLookupItem> source)
        {
            // Returns a new list each call. A null source yields only the blank entry.
            return new[] { new DirectoryLookupItem { Id = 0, Name = string.Empty } }
                .Concat(source ?? Array.Empty<DirectoryLookupItem>())
                .ToList();
        }

        private static string Normalize(string value)
        {
            // Whitespace-only or null input becomes empty; anything else is trimmed.
            return string.IsNullOrWhiteSpace(value) ? string.Empty : value.Trim();
        }

        private static int? ParseNullableInt(string value)
        {
            int? number;
            // Unparsable text gives null, the same as blank text, so failures are not reported
            // here.
            return TryParseNullableInt(value, out number) ? number : null;
        }

        /// <summary>
        /// Returns true with null for blank text, true with the number for a valid integer, and
        /// false otherwise. "12.5", "1 000" and values beyond the int range all fail.
        /// </summary>
        private static bool TryParseNullableInt(string value, out int? result)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                result = null;
                return true;
            }

            int parsed;
            if (int.TryParse(value.Trim(), out parsed))
            {
                result = parsed;
                return true;
            }

            result = null;
            return false;
        }

        private void RaiseCloseRequested(bool? dialogResult)
        {
            // The delegate is copied to a local, so the null check and the call use the same
            // value.
            EventHandler<bool?> handler = CloseRequested;
            if (handler != null)
            {
                handler(this, dialogResult);
            }
        }
    }
}
