#region Using
using System;
using System.Collections.Generic;
using System.Collections;
using System.Globalization;
using System.Data;
using System.Drawing;
using Miberio.Sieve.Data;
#endregion
namespace MIBERIO.Sieve.Data.Models
{
  /// <summary>
  /// Represents a collection of sieve rows.
  /// Implements the IDictionary<decimal, SieveRow> interface.
  /// </summary>
  public class SieveCollection : IDictionary<decimal, SieveRow>
  {
    /// <summary>
    /// Private collection to hold a sieve row collection 
    /// details for the sieve file
    /// </summary>
    private Dictionary<decimal, SieveRow> _Items = new Dictionary<decimal, SieveRow>();

    /// <summary>
    /// Loads the sieve collection from a data table.
    /// </summary>
    /// <param name="table">Table.</param>
    public static SieveCollection LoadFromDataTable(DataTable table)
    {
      // Create a new sieve collection
      SieveCollection collection = new SieveCollection();

      if (table != null)
      {
        try
        {
          // Add each sieve to the collection
          for(int i = 0; i < table.Rows.Count; i++)
          {
            // Columns are read by position in the order GetDataTable writes them: diameter,
            // carats, price, description, hex color. A cell of another type, or DBNull, makes the
            // cast throw.
            decimal diameter = (decimal)table.Rows[i].ItemArray[0];
            // A repeated diameter does not add a second entry; the later table row overwrites the
            // earlier one's values.
            if (!collection.Keys.Contains(diameter)) collection.Add(diameter, new SieveRow());
            
            collection[diameter].Diameter = diameter;
            collection[diameter].Carats = (decimal)table.Rows[i].ItemArray[1];
            collection[diameter].Description = (string)table.Rows[i].ItemArray[3];
            collection[diameter].HexColor = (string)table.Rows[i].ItemArray[4];
            // Price sits in column 2, not column 4, matching the column order used by
            // GetDataTable.
            collection[diameter].Price = (decimal)table.Rows[i].ItemArray[2];
          }

          // An empty table yields an empty collection rather than an error.
          return collection;
        }
        catch(Exception ex)
        {
          // Push the exception up the chain...
          throw new Exception("LoadFromDataTabe(): " + ex.Message, ex);
        }
      }
      else throw new ArgumentNullException(nameof(table));
    }

    /// <summary>
    /// Gets the data table representation of this instance.
    /// </summary>
    /// <returns>The data table.</returns>
    public DataTable GetDataTable()
    {
      // Create a table
      DataTable table = new DataTable("Sieve");
      
      // Add our columns
      DataColumn diameterColumn = new DataColumn("Diameter")
      {
        DataType = typeof(decimal)
      };
      DataColumn caratsColumn = new DataColumn("Carats")
      {
        DataType = typeof(decimal)
      };
      DataColumn hexColorColumn = new DataColumn("HexColor")
      {
        DataType = typeof(string)
      };
      DataColumn sieveNumberColumn = new DataColumn("Sieve number")
      {
        DataType = typeof(string)
      };
      DataColumn priceColumn = new DataColumn("Price/Kt")
      {
        DataType = typeof(decimal)
      };
      // The Color column is created but never added to the table, so rows carry five columns only.
      DataColumn colorColumn = new DataColumn("Color")
      {
        DataType = typeof(Color)
      };

      // Add the columns to the table
      table.Columns.Add(diameterColumn);
      table.Columns.Add(caratsColumn);
      // Add order fixes the indexes used below and by LoadFromDataTable: 0 diameter, 1 carats, 2
      // price, 3 sieve number, 4 hex color.
      table.Columns.Add(priceColumn);
      table.Columns.Add(sieveNumberColumn);
      table.Columns.Add(hexColorColumn);

      // Add each sieve number to the table
      foreach (SieveRow r in this.Values)
      {
        // Create a new data row and set it's values here according to our data table format
        DataRow row = table.NewRow();
        // Row order follows dictionary enumeration order, not sorted diameter.
        row[0] = r.Diameter;
        row[1] = r.Carats;
        row[2] = r.Price;
        row[3] = r.Description;
        row[4] = r.HexColor;
        table.Rows.Add(row);
      }

      // Return the newly made data table
      return table;
    }

    /// <summary>
    /// Gets the _IItems.
    /// </summary>
    /// <value>The _I items.</value>
    private IDictionary<decimal, SieveRow> _IItems
    {
      get
      {
        // All dictionary members go through this interface view so explicit interface members such
        // as Add(KeyValuePair) are reachable.
        return _Items;
      }
    }

    #region Implementation of IDictionary<decimal, SieveRow>
    /// <summary>
    /// Gets or sets the item at the specified key.
    /// </summary>
    /// <value>The item at the specified key/ index.</value>
    /// <param name="key">Key.</param>
    public SieveRow this[decimal key]
    {
      get { return _IItems[key]; }
      // Assigning to a missing key adds it; reading a missing key throws KeyNotFoundException.
      set { _IItems[key] = value; }
    }

    /// <summary>
    /// Gets a list of all of the sieve numbers (keys) 
    /// for the parent sieve file.
    /// </summary>
    /// <value>The keys.</value>
    public ICollection<decimal> Keys
    {
      get { return _IItems.Keys; }
    }

    /// <summary>
    /// Gets a list of all sieve numbers (values) 
    /// for the parent sieve file.
    /// </summary>
    /// <value>The values.</value>
    public ICollection<SieveRow> Values
    {
      get { return _IItems.Values; }
    }

    /// <summary>
    /// Gets the total number of sieve row details
    /// inside the parent sieve file.
    /// </summary>
    /// <value>The count.</value>
    public int Count
    {
      get { return _Items.Count; }
    }

    /// <summary>
    /// Gets a value indicating 
    /// whether this collection is read only.
    /// </summary>
    /// <value><c>true</c> if this is read only; otherwise, <c>false</c>.</value>
    public bool IsReadOnly
    {
      get { return false; }
    }

    /// <summary>
    /// Add the specified key and value.
    /// </summary>
    /// <param name="key">Key.</param>
    /// <param name="value">Value.</param>
    public void Add(decimal key, SieveRow value)
    {
      _IItems.Add(key, value);
    }

    /// <summary>
    /// Adds a sieve line to the collection
    /// </summary>
    /// <param name="sieveLine">Sieve line.</param>
    public void Add(string sieveLine)
    {
      try
      {
        // Make sure every line in the file is valid
        if (!string.IsNullOrEmpty(sieveLine))
        {
          // Read the sieve line and remove extraneous quotations
          string[] sieveDetailList = sieveLine.Split(';');
          // Expects at least four fields; a shorter line throws IndexOutOfRangeException, which is
          // rewrapped below.
          string diameter = sieveDetailList[0].Trim('"');
          string carats = sieveDetailList[1].Trim('"');
          string cell = sieveDetailList[3].Trim('"');
          string price = "0";
          // Price is read only when exactly five fields are present; four fields give a price of
          // 0, and six or more also leave it at 0.
          if (sieveDetailList.Length == 5) price = sieveDetailList[4].Trim('"');

          // If it's the background color
          if (diameter.Equals("[basecolor]"))
          {
            // The background color line is stored under key -1 with its color taken from field 1,
            // so saving can skip it by the negative key.
            diameter = "-1";
            cell = sieveDetailList[1].Trim('"');
            carats = "0";
          }

          // Parse the result and add it to our sieve collection
          decimal sieveNumber, weight, stonePrice;
          // The color field is a signed ARGB integer as written by Color.ToArgb, for example
          // -16776961 for opaque blue.
          int color;
          // Fields are parsed with US culture so a dot is always the decimal separator; a line
          // that fails any parse is silently dropped.
          if (decimal.TryParse(diameter, NumberStyles.Float, new CultureInfo("en-us"), out sieveNumber)
            && decimal.TryParse(carats, NumberStyles.Float, new CultureInfo("en-us"), out weight)
            && int.TryParse(cell, out color)
            && decimal.TryParse(price, NumberStyles.Float, new CultureInfo("en-US"), out stonePrice))
          {


            // Rounding makes the key and stored values stable, e.g. 1.2349 becomes key 1.23 and
            // carats 1.235 after rounding to three places.
            sieveNumber = Math.Round(sieveNumber, 2);
            weight = Math.Round(weight, 3);
            stonePrice = Math.Round(stonePrice, 2);


            SieveRow newSieveRow = new SieveRow
            {
              Carats = weight,
              Diameter = sieveNumber,
              Description = sieveDetailList[2].Trim('"'),
              HexColor = string.Format("{0:X}", color),
              Price = stonePrice
            };
            // Hex of an opaque ARGB value has eight digits, e.g. FF0000FF; dropping the alpha pair
            // leaves 0000FF. Shorter results, such as transparent colors, keep all digits.
            if (!string.IsNullOrEmpty(newSieveRow.HexColor) && newSieveRow.HexColor.Length == 8)
              newSieveRow.HexColor = newSieveRow.HexColor.Substring(2, 6);

            // If we don't have the sieve row already, then be sure to add it to the main list
            if (!_Items.ContainsKey(sieveNumber)) _Items.Add(sieveNumber, new SieveRow());
            // A later line with the same rounded diameter replaces the earlier row.
            _Items[sieveNumber] = newSieveRow;
          }
        }
      }
      catch(Exception ex)
      {
        // Push the exception up the chain...
        throw new Exception("Add(): " + ex.Message, ex);
      }
    }

    /// <summary>
    /// Clear all of the sieve details.
    /// </summary>
    public void Clear()
    {
      _IItems.Clear();
    }

    /// <summary>
    /// Determines whether the specified item is contained.
    /// </summary>
    /// <returns><c>true</c> if this instance contains the specified item; otherwise, <c>false</c>.</returns>
    /// <param name="item">Item.</param>
    public bool Contains(KeyValuePair<decimal, SieveRow> item)
    {
      return _IItems.Contains(item);
    }

    /// <summary>
    /// Determines whether the there is a specified key.
    /// </summary>
    /// <returns><c>true</c> if there is a specified key; otherwise, <c>false</c>.</returns>
    /// <param name="key">Key.</param>
    public bool ContainsKey(decimal key)
    {
      return _IItems.ContainsKey(key);
    }

    /// <summary>
    /// Copies to.
    /// </summary>
    /// <param name="array">Array.</param>
    /// <param name="arrayIndex">Array index.</param>
    public void CopyTo(KeyValuePair<decimal, SieveRow>[] array, int arrayIndex)
    {
      _IItems.CopyTo(array, arrayIndex);
    }

    /// <summary>
    /// Gets the enumerator.
    /// </summary>
    /// <returns>The enumerator.</returns>
    public IEnumerator<KeyValuePair<decimal, SieveRow>> GetEnumerator()
    {
      return _IItems.GetEnumerator();
    }

    /// <summary>
    /// Remove the item with the specified key.
    /// </summary>
    /// <param name="key">Key.</param>
    public bool Remove(decimal key)
    {
      return _IItems.Remove(key);
    }

    /// <summary>
    /// Removes the specified item.
    /// </summary>
    /// <param name="item">Item.</param>
    public bool Remove(KeyValuePair<decimal, SieveRow> item)
    {
      return _IItems.Remove(item);
    }

    /// <summary>
    /// Tries the get value at the specified key.
    /// </summary>
    /// <returns><c>true</c>, if get value was tryed, <c>false</c> otherwise.</returns>
    /// <param name="key">Key.</param>
    /// <param name="value">Value.</param>
    public bool TryGetValue(decimal key, out SieveRow value)
    {
      return _IItems.TryGetValue(key, out value);
    }

    /// <summary>
    /// Gets the enumerator.
    /// </summary>
    /// <returns>The enumerator.</returns>
    IEnumerator IEnumerable.GetEnumerator()
    {
      return _IItems.GetEnumerator();
    }

    /// <summary>
    /// Add the specified item.
    /// </summary>
    /// <param name="item">Item.</param>
    void ICollection<KeyValuePair<decimal, SieveRow>>.Add(KeyValuePair<decimal, SieveRow> item)
    {
      _IItems.Add(item);
    }
    #endregion
  }
}
