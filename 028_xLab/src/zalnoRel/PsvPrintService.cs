/*
 * Builds WPF FlowDocuments in code and sends them to a printer. PrintDocument lays out the ПСВ
 * header, a bordered table with one numbered row per line, and a footer of counts.
 * PrintVerificationDocument lays out one line's certificate or notice. Both pass the finished
 * document to Print, which shows the print dialog first and sizes the pages only after a printer
 * is chosen. No state is kept between calls.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace ZALNOREL
{
    /// <summary>
    /// Prints the ПСВ sheet (приёмо-сдаточная ведомость) and the verification document of one line
    /// (certificate for a pass, notice of unfitness for a rejection) as a plain flow document,
    /// through the system print dialog.
    /// </summary>
    internal sealed class PsvPrintService
    {
        public void PrintDocument(PsvDocumentSummary document, List<PsvDocumentLine> lines)
        {
            // The body font is 11. The title paragraph overrides it with 16 bold, and a null
            // AcceptedOn or IssuedOn formats as empty text under {2:d} or {3:d}.
            FlowDocument flowDocument = new FlowDocument { FontSize = 11 };
            flowDocument.Blocks.Add(new Paragraph(new Run("Приёмо-сдаточная ведомость № " + document.DocumentNumber)) { FontSize = 16, FontWeight = FontWeights.Bold });
            flowDocument.Blocks.Add(new Paragraph(new Run(string.Format(
                "Заказчик: {0}\nПодразделение: {1}\nДата приёмки: {2:d}\nДата выдачи: {3:d}",
                document.CustomerName,
                document.DepartmentName,
                document.AcceptedOn,
                document.IssuedOn))));

            // Zero cell spacing lets the 0.5 borders of the table and of each cell from CreateRow
            // touch, which draws a ruled grid.
            Table table = new Table { CellSpacing = 0, BorderBrush = System.Windows.Media.Brushes.Black, BorderThickness = new Thickness(0.5) };
            TableRowGroup rows = new TableRowGroup();
            table.RowGroups.Add(rows);
            // The header row comes first and is bold. It has nine columns, and each data row below
            // passes its values in the same order.
            rows.Rows.Add(CreateRow(true, "№", "Наименование", "Тип", "Диапазон", "Госреестр", "Зав. №", "Инв. №", "Результат", "Документ"));
            // Row numbers start at 1 and follow the order of the given list, not any stored
            // number.
            int number = 0;
            foreach (PsvDocumentLine line in lines)
            {
                number++;
                rows.Rows.Add(CreateRow(false, number.ToString(), line.InstrumentName, line.InstrumentType, line.RangeText, line.RegistryNumber, line.SerialNumber, line.InventoryNumber, line.ResultText, line.VerificationDocumentDisplay));
            }

            flowDocument.Blocks.Add(table);
            // Because IsPassed has three states, the three counts always add up to the total. For
            // example, 5 lines with 3 true, 1 false and 1 null print 5, 3, 1 and 1.
            flowDocument.Blocks.Add(new Paragraph(new Run(string.Format(
                "Всего приборов: {0}. Годны: {1}. Забракованы: {2}. В поверке: {3}.",
                lines.Count,
                lines.Count(line => line.IsPassed == true),
                lines.Count(line => line.IsPassed == false),
                lines.Count(line => !line.IsPassed.HasValue)))));
            flowDocument.Blocks.Add(new Paragraph(new Run("Сдал: ____________________        Принял: ____________________")));

            // The description names the job in the print queue.
            Print(flowDocument, "ПСВ " + document.DocumentNumber);
        }

        public void PrintVerificationDocument(PsvDocumentLine line)
        {
            // Only a true IsPassed prints a certificate. Both false and null lines print the
            // notice title and the unfitness wording.
            bool isPassed = line.IsPassed == true;
            FlowDocument flowDocument = new FlowDocument { FontSize = 12 };
            flowDocument.Blocks.Add(new Paragraph(new Run((isPassed ? "Свидетельство о поверке № " : "Извещение о непригодности № ") + line.VerificationDocumentNumber))
            {
                FontSize = 16,
                FontWeight = FontWeights.Bold,
                TextAlignment = TextAlignment.Center
            });
            // Arguments 7 (sticker) and 8 (reason) are both always passed, but the chosen branch
            // of the template names only one of them, and string.Format ignores the other. The
            // date falls back from VerificationPerformedOn to VerificationDocumentDate; when both
            // are null, {9:d} prints nothing.
            flowDocument.Blocks.Add(new Paragraph(new Run(string.Format(
                "Средство измерений: {0} {1}\nДиапазон: {2}\nХарактеристика точности: {3}\nНомер в Госреестре: {4}\nЗаводской номер: {5}\nВладелец: {6}\n" +
                (isPassed ? "Признано пригодным к применению.\nНомер наклейки: {7}" : "Признано непригодным к применению.\nПричина непригодности: {8}") +
                "\nДата поверки: {9:d}\nПоверитель: {10}",
                line.InstrumentName,
                line.InstrumentType,
                line.RangeText,
                line.AccuracyText,
                line.RegistryNumber,
                line.SerialNumber,
                line.CustomerName,
                line.StickerNumber,
                line.RejectionReason,
                line.VerificationPerformedOn ?? line.VerificationDocumentDate,
                line.VerifierName))));

            Print(flowDocument, (isPassed ? "Свидетельство " : "Извещение ") + line.VerificationDocumentNumber);
        }

        /// <summary>
        /// Each value becomes one cell with a 0.5 border and 2 units of padding, and a null value
        /// becomes empty text. Header cells are bold and data cells are normal weight.
        /// </summary>
        private static TableRow CreateRow(bool isHeader, params string[] values)
        {
            TableRow row = new TableRow();
            foreach (string value in values)
            {
                row.Cells.Add(new TableCell(new Paragraph(new Run(value ?? string.Empty)))
                {
                    BorderBrush = System.Windows.Media.Brushes.Black,
                    BorderThickness = new Thickness(0.5),
                    Padding = new Thickness(2),
                    FontWeight = isHeader ? FontWeights.Bold : FontWeights.Normal
                });
            }

            return row;
        }

        /// <summary>
        /// Nothing is printed when the user closes the print dialog without choosing a printer.
        /// </summary>
        private static void Print(FlowDocument document, string description)
        {
            PrintDialog dialog = new PrintDialog();
            // ShowDialog returns a nullable bool, so the code compares it with true. Cancel or a
            // closed dialog returns here, before the page is sized.
            if (dialog.ShowDialog() != true)
            {
                return;
            }

            // The printable area of the chosen printer is known only after the dialog closes, so
            // the page size is set here rather than when the document is built.
            document.PageWidth = dialog.PrintableAreaWidth;
            document.PageHeight = dialog.PrintableAreaHeight;
            // Sets a 48-unit padding on each side, which is half an inch at WPF's 96
            // device-independent units per inch.
            document.PagePadding = new Thickness(48);
            // An infinite column width keeps the FlowDocument to one column per page instead of
            // splitting the page width into several columns.
            document.ColumnWidth = double.PositiveInfinity;
            // FlowDocument exposes its paginator only through an explicit IDocumentPaginatorSource
            // implementation, which is why the cast is needed.
            dialog.PrintDocument(((IDocumentPaginatorSource)document).DocumentPaginator, description);
        }
    }
}
