/*
 * Declares the dialogs for person-related directories. The Prdspv, Prfr and Prfrvd edits take a
 * seed, an isNew flag, the existing items and a PrsnDirectoryService. The Prsn edit takes no
 * service. The confirmation and message methods mirror those of the other dialog interfaces.
 */
using System.Collections.Generic;

namespace ZALNOREL
{
    internal interface IPrsnDirectoryDialogService
    {
        bool Confirm(string message);

        PrdspvDirectoryItem ShowPrdspvEditDialog(PrdspvDirectoryItem seed, bool isNew, IReadOnlyList<PrdspvDirectoryItem> existingItems, PrsnDirectoryService service);

        PrfrDirectoryItem ShowPrfrEditDialog(PrfrDirectoryItem seed, bool isNew, IReadOnlyList<PrfrDirectoryItem> existingItems, PrsnDirectoryService service);

        PrfrvdDirectoryItem ShowPrfrvdEditDialog(PrfrvdDirectoryItem seed, bool isNew, IReadOnlyList<PrfrvdDirectoryItem> existingItems, PrsnDirectoryService service);

        PrsnDirectoryItem ShowPrsnEditDialog(PrsnDirectoryItem seed, bool isNew, IReadOnlyList<PrsnDirectoryItem> existingItems);

        void ShowError(string message);

        void ShowInfo(string message);

        void ShowWarning(string message);
    }
}
