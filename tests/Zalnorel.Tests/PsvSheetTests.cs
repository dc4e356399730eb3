/*
 * Tests ZALNOREL's dialog view-models and sheet rules without any window. Each dialog is driven
 * through its ConfirmCommand, while a CloseRequested handler records every close result;
 * ValidationMessage is read after each refused attempt, and ToResult after a successful one.
 * Static key builders and a private summary method are called directly, the latter through
 * reflection.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ZALNOREL;
using Xunit;

// ZALNOREL's jobs run on WPF and SQL Server, neither of which runs here (Mono has no
// PresentationFramework): these tests run the view-model rules those jobs rest on.
public class PsvSheetTests
{
    [Fact]
    public void New_sheet_dialog_needs_a_number_and_an_acceptance_date()
    {
        var vm = new CreateDocumentWindowViewModel(null);
        // Each close request adds its result to this list, so an empty list means the dialog
        // stayed open.
        var closed = new List<bool?>();
        vm.CloseRequested += (s, result) => closed.Add(result);

        // With nothing entered, the number check comes first.
        vm.ConfirmCommand.Execute(null);
        Assert.Equal("Введите номер ПСВ.", vm.ValidationMessage);
        vm.DocumentNumber = " 12/25 ";
        // The date is cleared on purpose so that, once a number is given, the date check is
        // reached.
        vm.AcceptedOn = null;
        vm.ConfirmCommand.Execute(null);
        Assert.Equal("Укажите дату приемки.", vm.ValidationMessage);
        Assert.Empty(closed);

        vm.AcceptedOn = new DateTime(2025, 3, 10);
        vm.ConfirmCommand.Execute(null);

        // Exactly one close, with true, happens once both values are valid.
        Assert.Equal(new bool?[] { true }, closed);
        var result = vm.ToResult();
        // The surrounding spaces of " 12/25 " are trimmed.
        Assert.Equal("12/25", result.DocumentNumber);
        Assert.Equal(new DateTime(2025, 3, 10), result.AcceptedOn);
        // No issue date was entered, so none comes back.
        Assert.Null(result.IssuedOn);
    }

    [Fact]
    public void An_instrument_already_on_the_sheet_is_found_again_ignoring_case_and_spaces()
    {
        // The stored line and the picked instrument differ only in letter case and surrounding
        // spaces.
        var stored = new PsvDocumentLine { CardId = 7, TypeSizeId = 12, InstrumentType = "ТИП-1", RangeText = "0-10 В", RegistryNumber = "12345", SerialNumber = "A5" };
        var picked = new AvailableInstrumentItem { TypeSizeId = 12, InstrumentType = " тип-1", RangeText = "0-10 в ", RegistryNumber = "12345", SerialNumber = " a5 " };
        var otherSheet = new OpenDocumentConflictInfo { DocumentNumber = "P-1", TypeSizeId = 12, SerialNumber = "A5" };

        // The set compares ignoring case, so Contains passes only if BuildDuplicateKey removes the
        // spaces difference.
        var keys = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { stored.DuplicateKey };

        Assert.Contains(PsvDocumentLine.BuildDuplicateKey(picked.InstrumentType, picked.RangeText, picked.RegistryNumber, picked.SerialNumber), keys);
        // The conflict key uses only the type-size id and the serial number: 12 with " a5 " must
        // match the open sheet's 12 with "A5", ignoring case.
        Assert.Equal(otherSheet.OpenDocumentConflictKey, PsvDocumentLine.BuildOpenDocumentConflictKey(picked.TypeSizeId, picked.SerialNumber), StringComparer.OrdinalIgnoreCase);
        // The same serial with type size 13 gives a different key.
        Assert.NotEqual(otherSheet.OpenDocumentConflictKey, PsvDocumentLine.BuildOpenDocumentConflictKey(13, "A5"));
        // A group summary in lower case still matches the stored line's upper-case type and range.
        Assert.True(new PsvDocumentGroupSummary { InstrumentType = "тип-1", RangeText = "0-10 в", RegistryNumber = "12345" }.Matches(stored));
    }

    [Fact]
    public void Marking_rejected_needs_a_verifier_a_reason_and_a_notice_number()
    {
        var verifiers = new List<PersonReference> { new PersonReference { PersonId = 4, FullName = "Иванов И. И." } };
        var forms = new List<DocumentFormReference> { new DocumentFormReference { DocumentFormId = 9, LinkTypeId = 3, DocumentFormName = "Извещение" } };
        // A seed with IsPassed false takes the rejected path, whose checks run in order: verifier,
        // reason, then notice number.
        var vm = new VerificationEditWindowViewModel(new VerificationEditSeed { IsPassed = false, StickerNumber = "S-1" }, verifiers, forms);
        var closed = new List<bool?>();
        vm.CloseRequested += (s, result) => closed.Add(result);

        vm.ConfirmCommand.Execute(null);
        Assert.Equal("Выберите поверителя.", vm.ValidationMessage);
        // Id 4 is the only verifier offered.
        vm.SelectedVerifierId = 4;
        vm.ConfirmCommand.Execute(null);
        Assert.Equal("Укажите причину непригодности.", vm.ValidationMessage);
        vm.RejectionReason = " трещина корпуса ";
        vm.ConfirmCommand.Execute(null);
        Assert.Equal("Укажите номер извещения о непригодности.", vm.ValidationMessage);
        // None of the three refused attempts asked to close the dialog.
        Assert.Empty(closed);

        vm.VerificationDocumentNumber = "И-17";
        vm.ConfirmCommand.Execute(null);

        Assert.Equal(new bool?[] { true }, closed);
        var result = vm.ToResult();
        Assert.False(result.IsPassed);
        // The reason is trimmed, and the verifier's name is looked up from the list by id 4.
        Assert.Equal("трещина корпуса", result.RejectionReason);
        Assert.Equal("Иванов И. И.", result.VerifierName);
        // The seed has no form, so the only offered form, 9 with link type 3, is taken.
        Assert.Equal(9, result.DocumentFormId);
        Assert.Equal(3, result.DocumentLinkTypeId);
        // The seed has no date, so the result carries today's date.
        Assert.Equal(DateTime.Today, result.VerificationDate);
    }

    [Fact]
    public void Marking_passed_takes_the_first_form_when_the_seed_form_is_not_offered()
    {
        var verifiers = new List<PersonReference> { new PersonReference { PersonId = 4, FullName = "Иванов И. И." } };
        var forms = new List<DocumentFormReference> { new DocumentFormReference { DocumentFormId = 6, LinkTypeId = 2 } };
        // The seed form 99 is not among the offered forms (only 6), so the first offered one is
        // used; the verifier and date come from the seed, so the first confirm succeeds.
        var seed = new VerificationEditSeed { IsPassed = true, VerifierId = 4, StickerNumber = " 0042 ", VerificationDate = new DateTime(2025, 4, 1), DocumentForm = new DocumentFormReference { DocumentFormId = 99 } };
        var vm = new VerificationEditWindowViewModel(seed, verifiers, forms);
        var closed = new List<bool?>();
        vm.CloseRequested += (s, result) => closed.Add(result);

        vm.ConfirmCommand.Execute(null);

        Assert.Equal(new bool?[] { true }, closed);
        var edited = vm.ToResult();
        Assert.True(edited.IsPassed);
        // The sticker " 0042 " is trimmed and keeps its leading zeros.
        Assert.Equal("0042", edited.StickerNumber);
        Assert.Equal(6, edited.DocumentFormId);
        Assert.Equal(new DateTime(2025, 4, 1), edited.VerificationDate);
    }

    [Fact]
    public void Sheet_totals_count_passed_rejected_and_issued_lines()
    {
        // The method is private and static on MainWindowViewModel, so it is found through
        // PsvDataService's assembly and invoked with a null target.
        var update = typeof(PsvDataService).Assembly.GetType("ZALNOREL.MainWindowViewModel")
            .GetMethod("UpdateDocumentSummaryFromLines", BindingFlags.NonPublic | BindingFlags.Static);
        var sheet = new PsvDocumentSummary { IsDraft = true };
        // The four lines are passed and issued, rejected, passed, and one with nothing set.
        var lines = new List<PsvDocumentLine>
        {
            new PsvDocumentLine { IsPassed = true, IssuedOn = new DateTime(2025, 5, 2) },
            new PsvDocumentLine { IsPassed = false },
            new PsvDocumentLine { IsPassed = true },
            new PsvDocumentLine()
        };

        update.Invoke(null, new object[] { sheet, lines });

        // The line with nothing set counts only in ItemCount: 2 passed and 1 failed.
        Assert.Equal(4, sheet.ItemCount);
        Assert.Equal(2, sheet.PassedCount);
        Assert.Equal(1, sheet.FailedCount);
        Assert.Equal(1, sheet.IssuedCount);
    }

    [Fact]
    public void Directory_editor_refuses_a_taken_code_but_lets_a_record_keep_its_own()
    {
        var existing = new List<SpoiDirectoryItem>
        {
            new SpoiDirectoryItem { Id = 1, Code = "ЭЛ", Name = "Электрические измерения" },
            new SpoiDirectoryItem { Id = 2, Code = "ТЕ", Name = "Теплотехнические измерения" }
        };
        // " эл " matches the existing "ЭЛ" once trimmed and compared ignoring case, so adding it
        // is refused.
        var added = new SpoiEditWindowViewModel(new SpoiDirectoryItem(), true, existing) { Code = " эл ", Name = "Другое" };
        // The edited record keeps its own code "ЭЛ", which must not count as taken.
        var edited = new SpoiEditWindowViewModel(existing[0], false, existing) { Name = " Электрические  " };
        var closed = new List<bool?>();
        edited.CloseRequested += (s, result) => closed.Add(result);

        added.ConfirmCommand.Execute(null);
        edited.ConfirmCommand.Execute(null);

        // The message quotes the code trimmed but in the case that was typed.
        Assert.Equal("Код ОИ \"эл\" уже существует в справочнике.", added.ValidationMessage);
        // Only the edited dialog has a close handler, and it closed once with true.
        Assert.Equal(new bool?[] { true }, closed);
        Assert.Equal("Электрические", edited.ToResult().Name);
    }
}
