/*
 * Backs a window that records one verification outcome, passed or rejected, which is fixed from
 * the seed at construction. The constructor fills the editable fields from the seed with defaults.
 * Confirm validates them in order and raises CloseRequested with true only when every check
 * passes, and Cancel raises it with false. Captions, title and visibilities switch on IsPassed, so
 * one window serves both outcomes. ToResult is separate from Confirm: it trims text and turns
 * missing selections into 0 or empty strings, and it does not check validity itself.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace ZALNOREL
{
    internal sealed class VerificationEditWindowViewModel : ObservableObject
    {
        private string _rejectionReason;
        private DocumentFormReference _selectedDocumentForm;
        private int? _selectedVerifierId;
        private string _stickerNumber;
        private string _validationMessage;
        private DateTime? _verificationDate;
        private string _verificationDocumentNumber;

        /// <summary>
        /// A null seed throws. Null verifier or form lists become empty collections, a null seed
        /// date becomes today, and null text fields become empty strings.
        /// </summary>
        public VerificationEditWindowViewModel(
            VerificationEditSeed seed,
            IReadOnlyList<PersonReference> verifiers,
            IReadOnlyList<DocumentFormReference> documentForms)
        {
            if (seed == null)
            {
                throw new ArgumentNullException(nameof(seed));
            }

            IsPassed = seed.IsPassed;
            Verifiers = new ObservableCollection<PersonReference>(verifiers ?? new List<PersonReference>());
            DocumentForms = new ObservableCollection<DocumentFormReference>(documentForms ?? new List<DocumentFormReference>());

            VerificationDate = seed.VerificationDate ?? DateTime.Today;
            SelectedVerifierId = seed.VerifierId;
            StickerNumber = seed.StickerNumber ?? string.Empty;
            VerificationDocumentNumber = seed.VerificationDocumentNumber ?? string.Empty;
            RejectionReason = seed.RejectionReason ?? string.Empty;

            // Matches by DocumentFormId against the given list rather than reusing the seed
            // object, so the selection is an item the list contains. For example, seed form id 7
            // with list ids 3 and 5 finds no match and falls through to form 3.
            if (seed.DocumentForm != null)
            {
                SelectedDocumentForm = DocumentForms.FirstOrDefault(item => item.DocumentFormId == seed.DocumentForm.DocumentFormId);
            }

            // An empty list leaves SelectedDocumentForm null, and Confirm rejects that only when a
            // document number is entered.
            if (SelectedDocumentForm == null && DocumentForms.Count > 0)
            {
                SelectedDocumentForm = DocumentForms[0];
            }

            ConfirmCommand = new RelayCommand(Confirm);
            CancelCommand = new RelayCommand(Cancel);
        }

        /// <summary>
        /// Carries the dialog result: true after a successful Confirm, false on Cancel. Nothing is
        /// raised when Confirm fails validation.
        /// </summary>
        public event EventHandler<bool?> CloseRequested;

        public ICommand CancelCommand { get; private set; }

        public ICommand ConfirmCommand { get; private set; }

        public ObservableCollection<DocumentFormReference> DocumentForms { get; private set; }

        public string DocumentNumberCaption
        {
            get { return IsPassed ? "Номер свидетельства" : "Номер извещения"; }
        }

        public string DocumentFormCaption
        {
            get { return IsPassed ? "Форма свидетельства" : "Форма извещения"; }
        }

        /// <summary>
        /// Set only in the constructor. The caption, title and visibility getters derive from it
        /// without change notifications, which is sound because it never changes afterwards.
        /// </summary>
        public bool IsPassed { get; private set; }

        public Visibility RejectionReasonVisibility
        {
            get { return IsPassed ? Visibility.Collapsed : Visibility.Visible; }
        }

        public string RejectionReason
        {
            get { return _rejectionReason; }
            set { SetProperty(ref _rejectionReason, value); }
        }

        public DocumentFormReference SelectedDocumentForm
        {
            get { return _selectedDocumentForm; }
            set { SetProperty(ref _selectedDocumentForm, value); }
        }

        public int? SelectedVerifierId
        {
            get { return _selectedVerifierId; }
            set { SetProperty(ref _selectedVerifierId, value); }
        }

        public Visibility StickerVisibility
        {
            get { return IsPassed ? Visibility.Visible : Visibility.Collapsed; }
        }

        public string StickerNumber
        {
            get { return _stickerNumber; }
            set { SetProperty(ref _stickerNumber, value); }
        }

        public string Title
        {
            get { return IsPassed ? "Результат поверки: годен" : "Результат поверки: забракован"; }
        }

        /// <summary>
        /// Only Confirm writes this. It holds the message of the first failed check, or an empty
        /// string on success.
        /// </summary>
        public string ValidationMessage
        {
            get { return _validationMessage; }
            private set { SetProperty(ref _validationMessage, value); }
        }

        public DateTime? VerificationDate
        {
            get { return _verificationDate; }
            set { SetProperty(ref _verificationDate, value); }
        }

        public string VerificationDocumentNumber
        {
            get { return _verificationDocumentNumber; }
            set { SetProperty(ref _verificationDocumentNumber, value); }
        }

        public ObservableCollection<PersonReference> Verifiers { get; private set; }

        /// <summary>
        /// Looks up the verifier by id to copy its FullName. An id missing from Verifiers gives an
        /// empty name while VerifierId keeps the id. Whitespace-only text becomes empty and other
        /// text is trimmed, so a sticker of "  A12 " yields "A12". A missing form gives 0 for both
        /// ids, and a missing date becomes today.
        /// </summary>
        public VerificationEditResult ToResult()
        {
            var verifier = Verifiers.FirstOrDefault(item => item.PersonId == SelectedVerifierId);
            return new VerificationEditResult
            {
                DocumentFormId = SelectedDocumentForm == null ? 0 : SelectedDocumentForm.DocumentFormId,
                DocumentLinkTypeId = SelectedDocumentForm == null ? 0 : SelectedDocumentForm.LinkTypeId,
                IsPassed = IsPassed,
                RejectionReason = string.IsNullOrWhiteSpace(RejectionReason) ? string.Empty : RejectionReason.Trim(),
                StickerNumber = string.IsNullOrWhiteSpace(StickerNumber) ? string.Empty : StickerNumber.Trim(),
                VerificationDate = VerificationDate ?? DateTime.Today,
                VerificationDocumentNumber = string.IsNullOrWhiteSpace(VerificationDocumentNumber) ? string.Empty : VerificationDocumentNumber.Trim(),
                VerifierId = SelectedVerifierId ?? 0,
                VerifierName = verifier == null ? string.Empty : verifier.FullName
            };
        }

        private void Cancel(object parameter)
        {
            RaiseCloseRequested(false);
        }

        /// <summary>
        /// Checks stop at the first failure and leave the window open with that message. They run
        /// in order: date, verifier, form when a number was typed, then for a rejection the reason
        /// and the notice number. A passed result needs no document number or sticker.
        /// </summary>
        private void Confirm(object parameter)
        {
            if (!VerificationDate.HasValue)
            {
                ValidationMessage = "Укажите дату поверки.";
                return;
            }

            if (!SelectedVerifierId.HasValue)
            {
                ValidationMessage = "Выберите поверителя.";
                return;
            }

            // A form is required only alongside a document number. An empty number with no form
            // passes this check.
            if (!string.IsNullOrWhiteSpace(VerificationDocumentNumber) && SelectedDocumentForm == null)
            {
                ValidationMessage = "Выберите форму документа.";
                return;
            }

            // A rejected result needs both a reason and a notice number. For a passed result these
            // fields go unchecked.
            if (!IsPassed)
            {
                if (string.IsNullOrWhiteSpace(RejectionReason))
                {
                    ValidationMessage = "Укажите причину непригодности.";
                    return;
                }

                if (string.IsNullOrWhiteSpace(VerificationDocumentNumber))
                {
                    ValidationMessage = "Укажите номер извещения о непригодности.";
                    return;
                }
            }

            // Clears any earlier message before closing.
            ValidationMessage = string.Empty;
            RaiseCloseRequested(true);
        }

        private void RaiseCloseRequested(bool? dialogResult)
        {
            // Copying the delegate to a local before the null check means a handler removed
            // between the check and the call cannot cause a null invocation.
            var handler = CloseRequested;
            if (handler != null)
            {
                handler(this, dialogResult);
            }
        }
    }
}
