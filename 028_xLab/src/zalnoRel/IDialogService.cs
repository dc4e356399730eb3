/*
 * Declares three dialog abstractions: a general one for document, instrument, clone, Spoi, Spnmtp
 * and verification dialogs, one for Frpd and Frpdvd edits, and one for type-size items. Each edit
 * method takes a seed item, an isNew flag and the existing items of that kind, and it returns an
 * item of the same type. The Frpd and type-size edit methods also receive their directory service
 * object. Each interface declares its own Confirm, ShowError, ShowInfo and ShowWarning, so a
 * caller can depend on just one of them.
 */
using System.Collections.Generic;

namespace ZALNOREL
{
    internal interface IDialogService
    {
        DocumentEditorResult ShowCreateDocumentDialog(DocumentEditorResult seed);

        /// <summary>
        /// The picker returns a list of instruments, while the type dialog below returns a single
        /// selection result.
        /// </summary>
        IReadOnlyList<AvailableInstrumentItem> ShowInstrumentPickerDialog(string customerName, IReadOnlyList<AvailableInstrumentItem> instruments);

        InstrumentTypeSelectionResult ShowInstrumentTypeDialog(string customerName, IReadOnlyList<AvailableInstrumentItem> instrumentTypes);

        /// <summary>
        /// Unlike the other dialogs, the clone verification dialog returns a list of strings rather
        /// than a typed item.
        /// </summary>
        IReadOnlyList<string> ShowCloneVerificationDialog(CloneVerificationSeed seed);

        SpoiDirectoryItem ShowSpoiEditDialog(SpoiDirectoryItem seed, bool isNew, IReadOnlyList<SpoiDirectoryItem> existingItems);

        SpnmtpDirectoryItem ShowSpnmtpEditDialog(SpnmtpDirectoryItem seed, bool isNew, IReadOnlyList<SpnmtpDirectoryItem> existingItems);

        /// <summary>
        /// Its three arguments match the parameters of the VerificationEditWindowViewModel
        /// constructor: a seed plus the verifier and document form lists.
        /// </summary>
        VerificationEditResult ShowVerificationDialog(VerificationEditSeed seed, IReadOnlyList<PersonReference> verifiers, IReadOnlyList<DocumentFormReference> documentForms);

        /// <summary>
        /// Returns a bool, unlike the three message methods below, which return nothing.
        /// </summary>
        bool Confirm(string message);

        void ShowError(string message);

        void ShowInfo(string message);

        void ShowWarning(string message);
    }

    internal interface IFrpdDirectoryDialogService
    {
        bool Confirm(string message);

        FrpdDirectoryItem ShowFrpdEditDialog(FrpdDirectoryItem seed, bool isNew, IReadOnlyList<FrpdDirectoryItem> existingItems, FrpdDirectoryService service);

        FrpdvdDirectoryItem ShowFrpdvdEditDialog(FrpdvdDirectoryItem seed, bool isNew, IReadOnlyList<FrpdvdDirectoryItem> existingItems, FrpdDirectoryService service);

        void ShowError(string message);

        void ShowInfo(string message);

        void ShowWarning(string message);
    }

    internal interface ITypeSizeDialogService
    {
        TipsDirectoryItem ShowTipsEditDialog(TipsDirectoryItem seed, bool isNew, IReadOnlyList<TipsDirectoryItem> existingItems, TypeSizeDirectoryService service);

        TprzDirectoryItem ShowTprzEditDialog(TprzDirectoryItem seed, bool isNew, IReadOnlyList<TprzDirectoryItem> existingItems, TypeSizeDirectoryService service);

        TprmcpDirectoryItem ShowTprmcpEditDialog(TprmcpDirectoryItem seed, bool isNew, IReadOnlyList<TprmcpDirectoryItem> existingItems, TypeSizeDirectoryService service);

        TprmkDirectoryItem ShowTprmkEditDialog(TprmkDirectoryItem seed, bool isNew, IReadOnlyList<TprmkDirectoryItem> existingItems, TypeSizeDirectoryService service);

        TpvdklDirectoryItem ShowTpvdklEditDialog(TpvdklDirectoryItem seed, bool isNew, IReadOnlyList<TpvdklDirectoryItem> existingItems, TypeSizeDirectoryService service);

        /// <summary>
        /// Unlike the edit methods, this takes one Tips item and the service, and returns nothing.
        /// </summary>
        void ShowTpvdklManagerDialog(TipsDirectoryItem tipsItem, TypeSizeDirectoryService service);

        bool Confirm(string message);

        void ShowError(string message);

        void ShowInfo(string message);

        void ShowWarning(string message);
    }
}
