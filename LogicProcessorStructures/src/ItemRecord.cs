/*
 * Holds one item's catalogue and cart data as fields that are read and written only through
 * matching public properties. It runs no logic of its own, so any checking or conversion is up to
 * the code that fills or reads it.
 */
using System.Collections;
using System.Xml.Serialization;

namespace LogicProcessor.Structures
{
    #region ItemRecord
    /// <summary>
    /// Every property passes straight through to its field with no validation. A setter therefore
    /// accepts null, negative numbers or any text, and the getter returns exactly what was last
    /// stored.
    /// </summary>
    public class ItemRecord
    {
		#region Private Members

        /// <summary>
        /// The string fields from cartId through packingCode start as an empty string. On a new
        /// instance they read as "" rather than null until they are assigned.
        /// </summary>
        string cartId = string.Empty;
        string id = string.Empty;
        string model = string.Empty;        
        string itemNumber = string.Empty;
        string name = string.Empty;        
        string fullName = string.Empty;        
        string productPageURL = string.Empty;
        string fullDescription = string.Empty;
        /// <summary>
        /// Price starts at 0.0 until it is set, and no rounding or currency handling is applied
        /// here.
        /// </summary>
        double price;
        string vendorID = string.Empty;        
        string description = string.Empty;        
        string categoryCode = string.Empty;
        string thumbnailURL = string.Empty;
        string imageURL = string.Empty;
        /// <summary>
        /// Weight and the dimension fields below are kept as text, so no numeric parsing or unit
        /// conversion happens in this class.
        /// </summary>
        string weight = string.Empty;
        string weightMeasurement = string.Empty;
        string taxCode = string.Empty;
        string longDescription = string.Empty;
        /// <summary>
        /// A new empty Hashtable is created for each instance, so two records never share options
        /// unless a caller assigns the same table to both.
        /// </summary>
        Hashtable optionsList = new Hashtable();
        string width = string.Empty;
        string height = string.Empty;
        string depth = string.Empty;
        string packingCode = string.Empty;
        /// <summary>
        /// Quantity on hand is a double, so it can hold fractional amounts. Quantity on order is an
        /// int and can hold only whole numbers.
        /// </summary>
        double quantityOnHand;
        int quantityOnOrder;
        bool publishProduct;
        /// <summary>
        /// From upcCode onward the string fields have no initializer, so they are null until
        /// assigned. Unlike the earlier strings, they need a null check before use.
        /// </summary>
        string upcCode;
        string alternativeLookupUnit;
        string custom1;
        string custom2;
        string custom3;
        string custom4;
        string custom5;
        /// <summary>
        /// Both timestamps are plain strings, so no date format is enforced or parsed here.
        /// </summary>
        string timeCreated;
        string timeModified;
        string groupOrdinal;
        string groupID;
        /// <summary>
        /// Both bool fields default to false, and groupBasePrice defaults to 0.0.
        /// </summary>
        bool groupMaster;
        bool groupMasterID;
        double groupBasePrice;

		#endregion

		#region Properties

        public string CartId { get { return cartId; } set { cartId = value; } }
        public string Id { get { return id; } set { id = value; } }
        public string Model { get { return model; } set { model = value; } }
        public string ItemNumber { get { return itemNumber; } set { itemNumber = value; } }
        public string Name { get { return name; } set { name = value; } }
        public string FullName { get { return fullName; } set { fullName = value; } }
        public string ProductPageURL { get { return productPageURL; } set { productPageURL = value; } }
        public string FullDescription { get { return fullDescription; } set { fullDescription = value; } }
        public double Price { get { return price; } set { price = value; } }
        public string VendorID { get { return vendorID; } set { vendorID = value; } }
        public string Description { get { return description; } set { description = value; } }
        public string CategoryCode { get { return categoryCode; } set { categoryCode = value; } }
        public string ThumbnailURL { get { return thumbnailURL; } set { thumbnailURL = value; } }
        public string ImageURL { get { return imageURL; } set { imageURL = value; } }
        public string Weight { get { return weight; } set { weight = value; } }
        public string WeightMeasurement { get { return weightMeasurement; } set { weightMeasurement = value; } }
        public string TaxCode { get { return taxCode; } set { taxCode = value; } }
        public string LongDescription { get { return longDescription; } set { longDescription = value; } }
        /// <summary>
        /// The getter returns the live table, not a copy, so entries a caller adds or removes
        /// change this record directly. The setter replaces the table outright and can set it to
        /// null.
        /// </summary>
        public Hashtable OptionsList { get { return optionsList; } set { optionsList = value; } }
        public string Width { get { return width; } set { width = value; } }
        public string Height { get { return height; } set { height = value; } }
        public string Depth { get { return depth; } set { depth = value; } }
        public string PackingCode { get { return packingCode; } set { packingCode = value; } }
        public double QuantityOnHand { get { return quantityOnHand; } set { quantityOnHand = value; } }
        public int QuantityOnOrder { get { return quantityOnOrder; } set { quantityOnOrder = value; } }
        public bool PublishProduct { get { return publishProduct; } set { publishProduct = value; } }
        public string UpcCode { get { return upcCode; } set { upcCode = value; } }
        public string AlternativeLookupUnit { get { return alternativeLookupUnit; } set { alternativeLookupUnit = value; } }
        public string Custom1 { get { return custom1; } set { custom1 = value; } }
        public string Custom2 { get { return custom2; } set { custom2 = value; } }
        public string Custom3 { get { return custom3; } set { custom3 = value; } }
        public string Custom4 { get { return custom4; } set { custom4 = value; } }
        public string Custom5 { get { return custom5; } set { custom5 = value; } }
        public string TimeCreated { get { return timeCreated; } set { timeCreated = value; } }
        public string TimeModified { get { return timeModified; } set { timeModified = value; } }
        public string GroupOrdinal { get { return groupOrdinal; } set { groupOrdinal = value; } }
        public string GroupID { get { return groupID; } set { groupID = value; } }        
        public bool GroupMaster { get { return groupMaster; } set { groupMaster = value; } }
        public bool GroupMasterID { get { return groupMasterID; } set { groupMasterID = value; } }
        public double GroupBasePrice { get { return groupBasePrice; } set { groupBasePrice = value; } }

		#endregion
    }
    #endregion
}
