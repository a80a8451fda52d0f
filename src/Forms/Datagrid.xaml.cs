using ElreRel.Clases;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;

namespace ElreRel.Forms
{
    /// <summary>
    /// Lógica de interacción para DataGrid.xaml
    /// </summary>
    public partial class DataGrid : System.Windows.Window
    {
        public MainWindow mainWindow;

        public DataGrid(MainWindow mainWindow)
        {
            InitializeComponent();
            this.mainWindow = mainWindow;
        }

        /// <summary>
        /// The list is bound directly; the columns that Datagrid.xaml declares follow Workday's
        /// Display Order, as the export does.
        /// </summary>
        public void SetData(List<Workday> workdays)
        {
            this.dataGrid.ItemsSource = workdays;
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            e.Cancel = true;
            // Clearing the source on close means a reopened window shows only the next SetData.
            this.dataGrid.ItemsSource = null;
            this.Hide();
        }

        private void ExportToExcel()
        {
            // Creating a new Excel object
            var excel = new Microsoft.Office.Interop.Excel.Application();
            var workbook = excel.Workbooks.Add();
            _Worksheet workSheet = null;
            try
            {
                 workSheet = workbook.ActiveSheet;
                    workSheet.Name = "ExportedFromDatGrid";

                int rowIndex = 1;
                int colIndex = 1;

                // Sheet row 1 holds the column headers; each workday follows on its own row, and
                // the grid's new-row placeholder, which is no Workday, is skipped.
                for (var rows = -1; rows < this.dataGrid.Items.Count; rows++)
                {
                    Workday workday = rows < 0 ? null : (this.dataGrid.Items[rows] as Workday);
                    if (rows >= 0 && workday == null)
                        continue;

                    for (var cols = 0; cols < this.dataGrid.Columns.Count; cols++)
                    {
                        if (rowIndex == 1)
                        {
                            workSheet.Cells[rowIndex, colIndex] = this.dataGrid.Columns[cols].Header;
                        }
                        else
                        {
                            // The cell takes the cols-th property from Utils.GetProperty, so it
                            // matches the header only while column order follows that property
                            // order. A null value throws in ToString and ends the export in the
                            // catch.
                            workSheet.Cells[rowIndex, colIndex] = Utils.GetProperty(workday.GetType(), cols).GetValue(workday).ToString();
                        }
                        colIndex++;
                    }
                    colIndex = 1;
                    rowIndex++;
                }

                var saveFileDialog1 = new Microsoft.Win32.SaveFileDialog();
                saveFileDialog1.Filter = "Excel files (*.xlsx)|*.xlsx|All files (*.*)|*.*";
                // FilterIndex is 1-based, so 2 preselects "All files".
                saveFileDialog1.FilterIndex = 2;

                // Cancelling the dialog skips saving, and the workbook is discarded.
                if (saveFileDialog1.ShowDialog() == true)
                {
                    workbook.SaveAs(saveFileDialog1.FileName);
                    MessageBox.Show("Export Successful");
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                // On every path, including errors and a cancelled dialog, the workbook is closed
                // unsaved, so no save prompt holds the hidden Excel, and Excel quits.
                workbook.Close(false);
                excel.Quit();
                workbook = null;
                excel = null;
            }
        }
        private void ExportBtn_Click(object sender, RoutedEventArgs e)
        {
            this.ExportToExcel();
            // Excel exits only once every COM object of the export is released; they are all
            // unreachable now.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
    }
}
