/*
 * Turns rows read from a mapped Excel sheet into item records and hands them to the host's active
 * accounting module for import. performItemImport has the shape of a BackgroundWorker DoWork
 * handler. It opens the file and workbook given through the write-only properties and loads the
 * named mapping. It then pulls rows through ExcelMergerProcessor, converts them with
 * createItemsForImport, sets the progress limit and starts the import. All three properties start
 * as empty strings and must be set before the worker runs.
 */
using System;
using System.Collections;
using System.ComponentModel;

namespace CourierAddons.Processors
{
    public class ItemProcessor
    {
        public string ExcelFile
        {
            set { excelFile = value; }
        }

        public string Workbook
        {
            set { workbook = value; }
        }

        public string MappingName
        {
            set { mappingName = value; }
        }

        /// <summary>
        /// Builds one ItemRecord per row, in row order. A row whose keys match no case still yields
        /// a record with default values, so the output count always equals the row count.
        /// </summary>
        public ArrayList createItemsForImport(ArrayList excelData, Hashtable mappings)
        {
            ArrayList listToReturn = new ArrayList();

            LogicProcessor.Structures.ItemRecord itemToImport;

            // Each element is cast to Hashtable, so a row of any other type throws
            // InvalidCastException and stops the whole conversion.
            foreach (Hashtable currentRow in excelData)
            {
                itemToImport = new LogicProcessor.Structures.ItemRecord();

                foreach (DictionaryEntry currentKey in currentRow)
                {
                    // Keys must match the labels below exactly, including case, and unmatched keys
                    // are ignored. For example, the row {"Item
                    // Name":"Mug","Price":"4.50","Color":"red"} gives Name "Mug" and Price 4.5
                    // under a culture using '.' as decimal separator, and drops Color. A null
                    // value throws on ToString.
                    switch(currentKey.Key.ToString())
                    {
                        case "ID":
                            itemToImport.Id = currentKey.Value.ToString();
                            break;
                        case "Item Number":
                            itemToImport.ItemNumber = currentKey.Value.ToString();
                            break;
                        case "Item Name":
                            itemToImport.Name = currentKey.Value.ToString();
                            break;
                        case "Description":
                            itemToImport.Description = currentKey.Value.ToString();
                            break;
                        case "Full Description":
                            itemToImport.FullDescription = currentKey.Value.ToString();
                            break;
                        case "Model":
                            itemToImport.Model = currentKey.Value.ToString();
                            break;
                        case "Price":
                            // A Price that does not parse under the current culture is skipped,
                            // and the record keeps its default price but is still imported.
                            try
                            {
                                itemToImport.Price = double.Parse(currentKey.Value.ToString());
                            }
                            catch (Exception)
                            {
                                //do nothing
                            }
                            break;
                        case "UPC":
                            itemToImport.UpcCode = currentKey.Value.ToString();
                            break;
                        case "Size":
                            // A Hashtable key occurs once per row, so "Size" (and likewise
                            // "Attribute") is added to OptionsList at most once per record.
                            itemToImport.OptionsList.Add("Size", currentKey.Value.ToString());
                            break;
                        case "Attribute":
                            itemToImport.OptionsList.Add("Attribute", currentKey.Value.ToString());
                            break;
                        case "Quantity on Hand":
                            try
                            {
                                itemToImport.QuantityOnHand = double.Parse(currentKey.Value.ToString());
                            }
                            catch
                            {

                            }
                            break;
                        case "Quantity on Order":
                            try
                            {
                                // Quantity on Order is parsed as int, so "3.5" fails and is
                                // silently skipped, while Quantity on Hand accepts it as a double.
                                itemToImport.QuantityOnOrder = int.Parse(currentKey.Value.ToString());
                            }
                            catch
                            {

                            }
                            break;
                        case "Tax Code":
                            itemToImport.TaxCode = currentKey.Value.ToString();
                            break;
                        case "Picture URL":
                            itemToImport.ImageURL = currentKey.Value.ToString();
                            break;
                        case "Thumbnail URL":
                            itemToImport.ThumbnailURL = currentKey.Value.ToString();
                            break;
                        case "Weight":
                            // Weight and the dimensions are copied as raw text with no numeric
                            // check, unlike Price and the quantities.
                            itemToImport.Weight = currentKey.Value.ToString();
                            break;
                        case "Weight Measurement":
                            itemToImport.WeightMeasurement = currentKey.Value.ToString();
                            break;
                        case "Height":
                            itemToImport.Height = currentKey.Value.ToString();
                            break;
                        case "Width":
                            itemToImport.Width = currentKey.Value.ToString();
                            break;
                        case "Depth":
                            itemToImport.Depth = currentKey.Value.ToString();
                            break;
                        case "Packing Code":
                            itemToImport.PackingCode = currentKey.Value.ToString();
                            break;
                    }

                }

                listToReturn.Add(itemToImport);
            }

            return listToReturn;
        }

        public void performItemImport(object sender, DoWorkEventArgs e)
        {
            ExcelMergerProcessor mergerEngine = new ExcelMergerProcessor();
            // The opened data is stored on the engine before retriveExcelData is called on that
            // same instance with the mapping.
            mergerEngine.ExcelData = mergerEngine.openExcelFile(excelFile, workbook);

            // The mapping is looked up by the name set through MappingName, and the same table is
            // passed to both row retrieval and conversion.
            Hashtable mappingData = Processors.MappingProcessor.loadMappingData(mappingName);
            ArrayList bulkExcelData = mergerEngine.retriveExcelData(mappingData);

            ArrayList itemRecordsForImport = createItemsForImport(bulkExcelData, mappingData);

            // The progress limit is set to the record count before the import starts, so an empty
            // sheet gives a limit of zero.
            ModuleManager.ModuleProcessor.accountingModule.StatusHelper.SetCurrentProgressLimit(itemRecordsForImport.Count);

            // Records must be assigned before importItems is called, since the import runs on this
            // worker's thread against that list. When run as a DoWork handler, any exception here
            // surfaces in the worker's completed event.
            ModuleManager.ModuleProcessor.accountingModuleItemProcessor.ItemRecordsToImport = itemRecordsForImport;
            ModuleManager.ModuleProcessor.accountingModuleItemProcessor.importItems();
        }

        private string excelFile = string.Empty;
        private string workbook = string.Empty;
        private string mappingName = string.Empty;
    }
}
