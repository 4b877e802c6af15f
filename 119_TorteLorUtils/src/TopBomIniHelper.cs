/*
 * Keeps an INI file of bom entries in memory and writes it back whole, reading it through the
 * kernel32 private-profile functions. ManagementINI holds the file path and makes the raw API
 * calls. BomQs uses it to read the [bom.idx] index, the section named by each index key and the
 * [luafilters] section, turning them into Distinta and AttributeQs objects. AttributeQs parses
 * each attribute value either as a comma list or as dash-prefixed parameters, and rebuilds that
 * text when writeFileINI deletes the file and writes every section again from the BomQs state.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

namespace TorteLor.Utils
{
    /// <summary>
    /// Only a container for the nested types; it has no members of its own.
    /// </summary>
    public static class TopBomIniHelper{

        /// <summary>
        /// Ties one INI path to the kernel32 calls; each public read or write first checks that the
        /// path is not empty and otherwise returns its failure value ("-Errore", false or null)
        /// without touching the file.
        /// </summary>
        public class ManagementINI
        {
            //Background Process : Read/Write from/in .INI file 
            // In InteropServices : GetPrivateProfileString  a Libreria kernel32
            [DllImport("kernel32", EntryPoint = "WritePrivateProfileString")]
            private static extern bool WritePrivateProfileString(string Section, string Key, string ValueToWrite, string FilePath);
            [DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
            private static extern int GetPrivateProfileString(string Section, string Key, string DefaultKey, System.Text.StringBuilder BufferToWrite, int SizeOfBuffer, string FilePath);
            /// <summary>
            /// GetPrivateProfileSection fills the buffer with key=value entries, each ended by a
            /// null character and the list ended by two; the return value is the count of
            /// characters copied, not counting the final null.
            /// </summary>
            [DllImport("kernel32", EntryPoint = "GetPrivateProfileSection")]
            private static extern int GetPrivateProfileSection(string Section, byte[] BufferToWrite, int SizeOfBuffer, string FilePath);
            /// <summary>
            /// Same buffer layout as above, but holding only section names.
            /// </summary>
            [DllImport("kernel32", EntryPoint = "GetPrivateProfileSectionNames")]
            private static extern int GetPrivateProfileSectionNames(byte[] BufferToWrite, int SizeOfBuffer, string FilePath);

            // Variabile membro in cui salvo la path del file .INI
            private string mPathFile;


            #region I/O methods

            // Clase Constructor
            public ManagementINI(string PathFile)
            {
                // The path is stored as given; nothing is opened or checked until a read or write.
                mPathFile = PathFile;
            }

            /// <summary>
            /// Setting Path redirects every later call, including the encoding check in
            /// GetBomsDefined.
            /// </summary>
            public string Path
            {
                get { return mPathFile; }
                set { mPathFile = value; }
            }

            // Read Method : ByVal [Section,Key] -> return String Value at [Section,Key]
            public string ReadKey(string Section, string Key)
            {
                if(mPathFile != ""){
                    long Ret = 0;
                    // Starts at 1024 characters; the loop below grows the buffer until the value
                    // fits.
                    int BufferSize = 1024;
                    bool bufferAttempt = true;
                    System.Text.StringBuilder Buffer;

                    do{
                        Buffer = new System.Text.StringBuilder(BufferSize);
                        // The empty default means a missing key copies zero characters.
                        Ret = GetPrivateProfileString(Section, Key, "", Buffer, BufferSize, mPathFile);
                        //gestione buffer troppo piccolo
                        if (Ret == BufferSize - 1 || Ret == BufferSize - 2){
                            // A return of size minus one or minus two is taken as a cut-off value:
                            // a 1500-character value read into 1024 returns 1023, so the buffer
                            // doubles to 2048 and the read repeats, now returning 1500 and ending
                            // the loop.
                            BufferSize *= 2;
                            bufferAttempt = true;
                        }else{
                            bufferAttempt = false;
                        }
                    } while (Ret != 0 && bufferAttempt != false);
                    // Zero copied characters, whether the key is missing or its value is empty,
                    // gives the "-Errore" marker instead of a value.
                    if (Ret == 0) return "-Errore";

                    return Buffer.ToString();
                }else{
                    return "-Errore";
                }
            }

			/// <summary>
			/// Write File 
			/// </summary>
			public bool WriteFile(string Section, string Key, string Value){
				// Returns the kernel32 result; with an empty path nothing is written and false is
				// returned. Per the Win32 function, a null Value removes the key.
				if (mPathFile != ""){
					bool Ret;
					Ret = WritePrivateProfileString(Section, Key, Value, mPathFile);
					return Ret;
				}else{
					return false;
				}
			}


			/// <summary>
			/// Returns every section name, or null when there are none, the path is empty or
			/// anything throws.
			/// </summary>
			public System.Collections.ArrayList ReadAllSection()
			{
				if (mPathFile != "")
				{
					long Ret = 0;
					// One fixed 32767-byte buffer; it is never grown, so the result holds only
					// what fits in it.
					int BufferSize = 32767; //ottimizzazione Buffer a 32 KBytes

					try
					{
						// BufferSize - 1 + 1 equals BufferSize, so the array matches the size
						// passed to the API.
						byte[] bBuffer = new byte[BufferSize - 1 + 1];
						Ret = GetPrivateProfileSectionNames(bBuffer,BufferSize,mPathFile);
						// Trailing nulls are trimmed before splitting at each null, so the bytes
						// "a\0b\0\0\0..." give ["a", "b"].
						string[] Keys = System.Text.Encoding.UTF8.GetString(bBuffer).Trim('\0').Split('\0');
						// Zero means no sections were copied; the caller gets null rather than an
						// empty list.
						if (Ret != 0)
						{
							return new System.Collections.ArrayList(Keys);
						}else{
							return null;
						}
					}catch
					{
						return null;
					}
				}else{
					return null;
				}
			}

            /// <summary>
            /// Returns the section's raw "key=value" lines, or null when the section is missing or
            /// empty, the path is empty or the call throws; the split works as in ReadAllSection.
            /// </summary>
            public System.Collections.ArrayList ReadSection(string Section){
                if (mPathFile != ""){
                    long Ret = 0;
                    int BufferSize = 32767; //ottimizzazione Buffer a 32 KBytes
                
                    try{
                        byte[] bBuffer = new byte[BufferSize - 1 + 1];
                        Ret = GetPrivateProfileSection(Section, bBuffer, BufferSize, mPathFile);
                        // Decoded as UTF-8, the encoding writeFileINI writes, as in
                        // GetBomsDefined.
                        string[] Keys = System.Text.Encoding.UTF8.GetString(bBuffer).Trim('\0').Split('\0');
                        if (Ret != 0){
                            return new System.Collections.ArrayList(Keys);
                        }else{
                            return null;
                        }
                    }catch{
                        return null;
                    }
                }else{
                    return null;
                }
            }

			/// <summary>
			/// Metodo di lettura del file TopBom.ini e carica in memoria le distinte definite
			/// (sezione predefinita bom.idx)
			/// </summary>
			public Dictionary<string,string> GetBomsDefined(){
                // Returns null when the path is empty, the file cannot be opened, it starts with a
                // byte order mark, the index is missing or empty, or any index line is malformed.
                if (mPathFile != ""){
                    Dictionary<string, string> ret = new Dictionary<string, string>();
                    long Ret = 0;
                    int BufferSize = 32767; //ottimizzazione Buffer a 32 KBytes
                    try{
						// Only a file with no recognised byte order mark gets past this check. A
						// file written by writeFileINI has none, so it passes; one saved with a
						// UTF-8, UTF-16, UTF-32 or UTF-7 mark is refused.
						System.Text.Encoding enc = GetEncoding(mPathFile);
						bool errore = false;
						if (enc == System.Text.Encoding.Unicode || enc == System.Text.Encoding.BigEndianUnicode)errore = true; 
						else if (enc == System.Text.Encoding.UTF8) errore = true; 
						else if(enc == System.Text.Encoding.UTF32 || enc == System.Text.Encoding.UTF7)errore = true; 

						if (errore) 
						{
							// A modal warning is shown from inside the reader, so the call blocks
							// until the user presses OK and then returns null.
							MessageBox.Show("La codifica dei caratteri del file TopBom.ini non è corretta.\r\n Contattare l'assistenza TorteLor.", "TorteLor",
								MessageBoxButtons.OK, MessageBoxIcon.Warning);  
							return null; 
						}


                        byte[] bBuffer = new byte[BufferSize - 1 + 1];
                        Ret = GetPrivateProfileSection("bom.idx", bBuffer, BufferSize, mPathFile);
                        // A missing or empty bom.idx leaves the buffer all nulls, which trims and
                        // splits to one empty string; that string has no '=', so the loop below
                        // returns null.
                        string[] Keys = System.Text.Encoding.UTF8.GetString(bBuffer).Trim('\0').Split('\0');
                    
                        foreach (String key in Keys){
                            // Each line must split at '=' into exactly two parts. The single line
                            // "x=a=b" gives three parts and makes the whole result null. A
                            // repeated key throws in Add, and the catch also returns null.
                            string[] pair = key.Split('=');
                            if (pair.Length == 2){
                                ret.Add(pair[0], pair[1]);
                            }else{
                                return null;
                            }
                        }


                        return ret;
                    }catch{
                        // Also reached when GetEncoding cannot open the file, for example when it
                        // does not exist.
                        return null;
                    }
                }else{
                    return null;
                }
            }

			/// <summary>
			/// Reads up to four leading bytes; a shorter file leaves the remaining bytes zero. The
			/// tests run in order, so FF FE matches UTF-16LE before any longer pattern is checked.
			/// A file with no recognised mark falls through to Encoding.Default.
			/// </summary>
			private static System.Text.Encoding GetEncoding(string filename)
			{
				byte[] bom = new byte[4];
				using (System.IO.FileStream file = new System.IO.FileStream(filename, FileMode.Open, FileAccess.Read))
				{
					file.Read(bom, 0, 4);
				}

				if (bom[0] == 0x2b && bom[1] == 0x2f && bom[2] == 0x76) return System.Text.Encoding.UTF7;
				if (bom[0] == 0xef && bom[1] == 0xbb && bom[2] == 0xbf) return System.Text.Encoding.UTF8;
				if (bom[0] == 0xff && bom[1] == 0xfe) return System.Text.Encoding.Unicode; //UTF-16LE
				if (bom[0] == 0xfe && bom[1] == 0xff) return System.Text.Encoding.BigEndianUnicode; //UTF-16BE
				if (bom[0] == 0 && bom[1] == 0 && bom[2] == 0xfe && bom[3] == 0xff) return System.Text.Encoding.UTF32; 
				return System.Text.Encoding.Default;
			}


            /// <summary>
            /// Returns the text before the first '='; a string without '=' comes back whole, and
            /// only a null Key reaches the catch.
            /// </summary>
            public string GetName(string Key){
                try{
                    string[] pair = Key.Split('=');
                    return pair[0];
                }catch{
                    return "-Errore"; 
                }
            }
			#endregion

		}
        /// <summary>
        /// Holds bom entries and filters in memory. The getAll methods read from the INI, the set
        /// and add methods store the results, and writeFileINI writes a BomQs back to its path. The
        /// Exist checks look only at the stored list, never at the file.
        /// </summary>
        public class BomQs
        {

            private TopBomIniHelper.ManagementINI mINI;
            /// <summary>
            /// Starts empty; getAllDistinte builds and returns a separate list, so nothing appears
            /// here until setDistinte or addBom is called.
            /// </summary>
            private List<Distinta> distinte = new List<Distinta>();
            private Dictionary<string, string> filters = new Dictionary<string, string>();

            public BomQs(TopBomIniHelper.ManagementINI ini)
            {
                this.mINI = ini;
            }

            public string getPath()
            {
                return this.mINI.Path;
            }

            /// <summary>
            /// Builds a new list from bom.idx. Each index key becomes the Bom and its value the
            /// Name, and the attributes come from the section named by that key. A section that
            /// cannot be read is logged as an error and that bom is left out of the result.
            /// </summary>
            public List<TopBomIniHelper.Distinta> getAllDistinte()
            {
                List<TopBomIniHelper.Distinta> distinte = new List<TopBomIniHelper.Distinta>();
                foreach (KeyValuePair<string, string> bom in mINI.GetBomsDefined())
                {
                    TopBomIniHelper.Distinta dist = new TopBomIniHelper.Distinta(bom.Key, bom.Value);
                    System.Collections.ArrayList arr = new System.Collections.ArrayList();
                    arr = mINI.ReadSection(bom.Key);
                    if (arr == null)
                    {
                        string msg = "Errore in lettura file TopBom.ini nella sezione: " + bom.Key;
                        QsLog.GetApplicationLog().Write(msg, LogMessageTypeEnum.Error);
                    }
                    else
                    {
                        foreach (Object pair in arr)
                        {
                            string[] keyValue = ((string)pair).Split(new char[] { '=' }, 2);
                            // An entry with no '=' throws IndexOutOfRangeException; the value keeps
                            // any further '='.
                            TopBomIniHelper.AttributeQs att = new TopBomIniHelper.AttributeQs(keyValue[0], keyValue[1]);
                            // The AttributeQs constructor parses the value, so a malformed
                            // attribute throws here.
                            dist.addAttribute(att);
                        }
                        // Only boms whose section was read reach the list.
                        distinte.Add(dist);
                    }

                }
                return distinte;
            }

            public Dictionary<string, string> getAllFilters()
            {
                Dictionary<string, string> filtri = new Dictionary<string, string>();
                // The section is read again on every pass; a missing or empty section gives no
                // filters.
                for (int i = 0; i <= (mINI.ReadSection("luafilters") ?? new System.Collections.ArrayList()).Count - 1; i++)
                {
                    string[] pair = ((string)mINI.ReadSection("luafilters")[i]).Split(new char[] { '=' }, 2);

                    // Names keep their underscores here, unlike addFilters, which turns them into
                    // spaces. A repeated name makes Add throw, and an entry without '=' fails at
                    // pair[1].
                    filtri.Add(pair[0], pair[1]);
                }
                return filtri;
            }

            public List<TopBomIniHelper.Distinta> getDistinte()
            {
                // Returns the stored list itself, so changes the caller makes to it are what
                // writeFileINI later writes.
                return this.distinte;
            }
            public void setDistinte(List<TopBomIniHelper.Distinta> lst)
            {
                // Stores the caller's list by reference; later edits on either side are shared.
                this.distinte = lst;
            }

            public void setFilters(Dictionary<string, string> dict)
            {
                // Stores the dictionary by reference, as setDistinte does with its list.
                this.filters = dict;
            }

            /// <summary>
            /// True when some other Distinta in the stored list has this name, ignoring case. dist
            /// itself is skipped by reference, so renaming an item to its own current name returns
            /// false.
            /// </summary>
            public bool ExistDistintaName(TopBomIniHelper.Distinta dist, string name)
            {
                bool ret = false;
                foreach (TopBomIniHelper.Distinta d in this.getDistinte())
                {
                    if (d.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase) && dist != d)
                    {
                        ret = true;
                        break;
                    }
                }
                return ret;
            }

            /// <summary>
            /// Same check as ExistDistintaName, but on the Bom key.
            /// </summary>
            public bool ExistDistintaBom(TopBomIniHelper.Distinta dist, string bom)
            {
                bool ret = false;
                foreach (TopBomIniHelper.Distinta d in this.getDistinte())
                {
                    if (d.Bom.Equals(bom, StringComparison.InvariantCultureIgnoreCase) && dist != d)
                    {
                        ret = true;
                        break;
                    }
                }
                return ret;
            }

            public Dictionary<string, string> getFilters()
            {
                return this.filters;
            }

            public void addBom(string section)
            {
                // Split has no count here, so "b1=Name=x" gives Name "Name" and drops "x". A line
                // without '=' throws at pair[1].
                string[] pair = section.Split('=');
                TopBomIniHelper.Distinta dist = new TopBomIniHelper.Distinta(pair[0], pair[1]);
                // The section named by the bom key supplies the attributes; if it is missing, the
                // Distinta is still added with none.
                var temp = mINI.ReadSection(pair[0]);
                if (temp != null)
                {
                    foreach (Object str in temp)
                    {
                        // Count 2 keeps any further '=' inside the value; an attribute line
                        // without '=' throws at attr[1].
                        string[] attr = ((string)str).Split(new char[] { '=' }, 2);
                        string key = attr[0];
                        string val = attr[1];
                        dist.addAttribute(new TopBomIniHelper.AttributeQs(key, val));
                    }
                }
                distinte.Add(dist);
            }

            public void addFilters(string section)
            {
                // Count 2 keeps any '=' after the first inside the filter value.
                string[] pair = section.Split(new char[] { '=' }, 2);
                System.Text.StringBuilder filter = new System.Text.StringBuilder(pair[0]);
                // Underscores become spaces in the stored name: "my_filter=x" is kept under "my
                // filter", and writeFileINI turns the spaces back into underscores.
                filter.Replace("_", " ");
                filters.Add(filter.ToString(), pair[1]);
            }

            /// <summary>
            /// Rebuilds the file at bomToWrite's path from bomToWrite's own state, not this
            /// instance's. It deletes the file, then writes [bom.idx], one section per Distinta and
            /// [luafilters]. Any exception is shown in a message box and stops the writing, leaving
            /// whatever has been written so far.
            /// </summary>
            public void writeFileINI(TopBomIniHelper.BomQs bomToWrite)
            {
                string fileName = bomToWrite.getPath();
                try
                {
                    System.IO.File.Delete(fileName);
                    TopBomIniHelper.ManagementINI im = new TopBomIniHelper.ManagementINI(fileName);
                    // File.AppendText writes UTF-8 without a byte order mark, which GetBomsDefined
                    // accepts when it reads the file back.
                    using (StreamWriter sw = System.IO.File.AppendText(fileName))
                    {
                        sw.WriteLine("[bom.idx]");
                        foreach (Distinta dist in bomToWrite.getDistinte())
                        {
                            // Index lines are written as bom=name, the key=value order that
                            // GetBomsDefined and addBom read back.
                            sw.WriteLine(System.Convert.ToString(dist.Bom + System.Convert.ToString("=")) + dist.Name);
                        }

                        foreach (Distinta dist in bomToWrite.getDistinte())
                        {
                            // Each section is named by the Bom key, matching the names written to
                            // bom.idx.
                            string section = dist.Bom;
                            sw.WriteLine(System.Convert.ToString("[") + section + "]");
                            foreach (AttributeQs attr in dist.Attributes)
                            {
                                string str = "";

                                // Ordinary attributes come first. One with neither values nor
                                // parameters gives an empty string and is not written.
                                if (!attr.Name.Equals("attrib", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    // getStringVals upper- or lower-cases the Val items in place,
                                    // so writing also changes the in-memory attributes.
                                    str = attr.getStringVals() + attr.getStringParameters();
                                    if (attr.Name == "startfilter")
                                    {
                                        // Spaces are written as underscores; the AttributeQs
                                        // constructor turns them back into spaces when the file is
                                        // read.
                                        str = str.Replace(" ", "_");
                                    }

                                    if (str != "")
                                        sw.WriteLine(System.Convert.ToString(attr.Name + System.Convert.ToString("=")) + str);
                                }
                            }
                            // scrivo gli attributi di distinta come ultimi attributi
                            foreach (AttributeQs attr in dist.Attributes)
                            {
                                string str = "";

                                if (attr.Name.Equals("attrib", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    str = attr.getStringVals() + attr.getStringParameters();
                                    if (str != "")
                                        sw.WriteLine(System.Convert.ToString(attr.Name + System.Convert.ToString("=")) + str);
                                }
                            }
                        }

                        sw.WriteLine("[luafilters]");
                        foreach (KeyValuePair<string, string> filter in bomToWrite.getFilters())
                        {
                            System.Text.StringBuilder sb = new System.Text.StringBuilder(filter.Key);
                            // Spaces become underscores, the reverse of addFilters.
                            sb.Replace(" ", "_");
                            sw.WriteLine(sb.ToString() + "=" + filter.Value);
                        }
                        sw.Close();
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }

        }
        /// <summary>
        /// One bom entry: the Bom key, hidden from property grids by Browsable(false), a display
        /// name and an ordered attribute list.
        /// </summary>
        public class Distinta
        {
            public List<TopBomIniHelper.AttributeQs> Attributes
            {
                get { return this.m_attributes; }
                set { this.m_attributes = value; }
            }

            private List<TopBomIniHelper.AttributeQs> m_attributes = new List<TopBomIniHelper.AttributeQs>();
            private string _bom; //Bom della distinta
            private string _name; //nome distinta

            [System.ComponentModel.Browsable(false)]
            public string Bom
            {
                get { return this._bom; }
                set { this._bom = value; }
            }

            public string Name
            {
                get { return this._name; }
                set { this._name = value; }
            }

            public void addAttribute(TopBomIniHelper.AttributeQs att)
            {
                this.m_attributes.Add(att);
            }

            public Distinta(string bom, string name)
            {
                this._bom = bom;
                this._name = name;
            }

            /// <summary>
            /// Returns the first attribute whose name matches, ignoring case, or null.
            /// </summary>
            public TopBomIniHelper.AttributeQs getAttributeWithName(string name)
            {
                foreach (TopBomIniHelper.AttributeQs att in Attributes)
                {
                    if (att.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase))
                    {
                        return att;
                    }
                }
                return null;
            }
            /// <summary>
            /// Returns the matching attribute's Val list itself, not a copy, so edits to it change
            /// the attribute.
            /// </summary>
            public List<string> getAttributeValsByName(string name)
            {
                foreach (TopBomIniHelper.AttributeQs att in Attributes)
                {
                    if (att.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase))
                    {
                        return att.Val;
                    }
                }
                return null;

            }
            /// <summary>
            /// Looks only at "attrib" attributes for a parameter named "name" (key ignoring case,
            /// value matched exactly). It returns that attribute's position in the whole Attributes
            /// list, or -1 when there is none.
            /// </summary>
            public int getIndexOfAttributeWithAttribName(string name)
            {
                for (int i = 0; i <= Attributes.Count - 1; i++)
                {
                    TopBomIniHelper.AttributeQs att = Attributes[i];
                    if (att.Name.Equals("attrib", StringComparison.InvariantCultureIgnoreCase))
                    {
                        foreach (KeyValuePair<string, string> par in att.Parameters)
                        {
                            if (par.Key.Equals("name", StringComparison.InvariantCultureIgnoreCase) && par.Value.Equals(name))
                            {
                                return i;
                            }
                        }

                    }
                }
                return -1;

            }

            /// <summary>
            /// Returns a new list holding the "attrib" attributes; the AttributeQs objects are
            /// shared with Attributes.
            /// </summary>
            public List<TopBomIniHelper.AttributeQs> getAllAttributeName()
            {
                List<TopBomIniHelper.AttributeQs> attributes = new List<AttributeQs>();
                foreach (TopBomIniHelper.AttributeQs att in Attributes)
                {
                    if (att.Name.Equals("attrib", StringComparison.InvariantCultureIgnoreCase))
                    {
                        attributes.Add(att);
                    }
                }
                return attributes;
            }
        }
        /// <summary>
        /// One name=value attribute. Its value is kept either as a list of plain items (Val) or as
        /// a map of dash-prefixed parameters stored without the dash (Parameters). getStringVals
        /// and getStringParameters rebuild the text that writeFileINI writes.
        /// </summary>
        public class AttributeQs
        {
            private string _name;

            public string Name
            {
                get { return this._name; }
                set { this._name = value; }
            }
            public List<string> Val
            {
                get { return this.m_val; }
                set { this.m_val = value; }
            }
            public Dictionary<string, string> Parameters
            {
                get { return this.m_parameters; }
                set { this.m_parameters = value; }
            }

            private List<string> m_val = new List<string>();
            /// <summary>
            /// Markers that can end a parameter value: CalcAttrib cuts each value at the nearest of
            /// these found after it, ignoring case.
            /// </summary>
            private string[] par = new string[] { "-name", "-dval", "-isnumber", "-prompt", "-func", "-part", "-indent", "-width", "-align" };
            private Dictionary<string, string> m_parameters = new Dictionary<string, string>();

            public AttributeQs(string name, string value)
            {
                this._name = name;
                // The comparison is case-sensitive. A startfilter value is kept whole as one item
                // with underscores turned into spaces; any other name is parsed by buildAttribute.
                if (name != "startfilter")
                    buildAttribute(value);
                else this.m_val.Add(value.Replace("_", " "));
            }

            /// <summary>
            /// Name only; Val and Parameters start empty.
            /// </summary>
            public AttributeQs(string name)
            {
                this._name = name;
            }

            /// <summary>
            /// Keys are stored without the leading dash, so pass "name", not "-name"; returns null
            /// when the key is absent.
            /// </summary>
            public string getAttrVal(string val)
            {
                foreach (KeyValuePair<string, string> par in Parameters)
                {
                    if (par.Key.Equals(val, StringComparison.InvariantCultureIgnoreCase))
                    {
                        return par.Value;
                    }
                }
                return null;
            }
            /// <summary>
            /// Text with no '-' is a comma list: A,"B C",D gives [A, B C, D]. Quotes are removed
            /// only from items that contain a space after trimming, and items are stored untrimmed.
            /// Any '-' anywhere sends the whole text to CalcAttrib instead.
            /// </summary>
            private void buildAttribute(string value)
            {
                if ((value.Contains("-") == false))
                {
                    string[] myVals = value.Split(',');

                    for (int i = 0; i <= myVals.Length - 1; i++)
                    {

                        if (myVals[i].ToString().Trim().Contains(" "))
                        {
                            myVals[i] = myVals[i].Replace("\"", "");
                        }
                        this.m_val.Add(myVals[i]);
                    }
                    return;

                }
                else
                {
                    //caso con i parametri con -
                    this.CalcAttrib(value);
                }
            }
            /// <summary>
            /// Worked example: "-name X -width 10". Pass one takes key "-name"; the value runs from
            /// index 6 to the "-width" found at 8, so name=X, and the rest "-width 10" is kept.
            /// Pass two finds no further marker, so width=10 and the loop ends. A repeated key
            /// makes Add throw.
            /// </summary>
            private void CalcAttrib(string value)
            {
                //faccio un loop finché non ho elaborato tutti gli attributi
                int indPar;
                while (value.Length > 0)
                {
                    // Any text before the first '-' is skipped on the first pass; after that the
                    // remainder always starts with a marker.
                    indPar = value.IndexOf("-");
                    int indk = value.IndexOf(" ", indPar);
                    string key;
                    // With no space after the marker, the rest of the text is the key. A lone
                    // "-part" gives a start past the end, and the else branch below then stores
                    // part with an empty value.
                    if (indk != -1)
                    {
                        key = value.Substring(indPar, indk - indPar);
                    }
                    else
                        key = value;
                    // The value starts one character past the key, skipping the single space after
                    // it.
                    int indValStart = value.IndexOf("-") + key.Length + 1;
                    int indValEnd = -1;
                    if (indValStart <= value.Length)
                    {
                        int tempInd = int.MaxValue;
                        // Keeps the lowest index of any marker at or after the value's start. A
                        // dash that starts no listed marker stays in the value, so "-dval -1
                        // -width 5" gives dval=-1.
                        foreach (string par in this.par)
                        {
                            int indFound = value.IndexOf(par, indValStart, StringComparison.InvariantCultureIgnoreCase);
                            if (indFound != -1)
                            {
                                if (indFound < tempInd)
                                {
                                    tempInd = indFound;
                                    indValEnd = tempInd;
                                }
                            }
                        }
                    }
                    else
                    {
                        indValEnd = value.Length;
                        indValStart = value.Length;
                    }

                    if (indValEnd != -1)
                    {
                        System.Text.StringBuilder sb = new System.Text.StringBuilder(value.Substring(indValStart, indValEnd - indValStart).Trim());

                        // Quotes are always removed from prompt and func values; other values lose
                        // their quotes only when they hold a space.
                        if (key.Equals("-prompt", StringComparison.InvariantCultureIgnoreCase) || key.Equals("-func", StringComparison.InvariantCultureIgnoreCase))
                        {
                            sb = new System.Text.StringBuilder(sb.ToString().Trim());
                            sb.Replace("\"", "");

                            this.m_parameters.Add(key.Substring(1, key.Length - 1).Trim(), sb.ToString());
                        }
                        else
                        {
                            if (sb.ToString().Trim().Contains(" "))
                            {
                                sb = new System.Text.StringBuilder(sb.ToString().Trim());
                                sb.Replace("\"", "");
                            }
                            this.m_parameters.Add(key.Substring(1, key.Length - 1).Trim(), sb.ToString().Trim());
                        }
                        // Continues from the next marker, which becomes the key of the following
                        // pass.
                        value = value.Substring(indValEnd, value.Length - indValEnd);
                    }
                    else
                    {
                        // No later marker was found, so the value runs to the end and the loop
                        // stops after this pass.
                        System.Text.StringBuilder sb = new System.Text.StringBuilder(value.Substring(indValStart, value.Length - indValStart).Trim());
                        if (key.Equals("-prompt", StringComparison.InvariantCultureIgnoreCase) || key.Equals("-func", StringComparison.InvariantCultureIgnoreCase))
                        {
                            sb = new System.Text.StringBuilder(sb.ToString().Trim());
                            sb.Replace("\"", "");
                            this.m_parameters.Add(key.Substring(1, key.Length - 1).Trim(), sb.ToString());
                        }
                        else
                        {
                            if (sb.ToString().Trim().Contains(" "))
                            {
                                sb = new System.Text.StringBuilder(sb.ToString().Trim());
                                sb.Replace("\"", "");
                            }
                            this.m_parameters.Add(key.Substring(1, key.Length - 1).Trim(), sb.ToString().Trim());
                        }
                        value = "";
                    }
                }
            }
            /// <summary>
            /// Joins the Val items with commas and rewrites each item in place. Items containing
            /// '$' are lowercased; the others are uppercased, except for startfilter. Items with an
            /// inner space are quoted, except for startfilter. Example: ["abc", "$x Y"] gives
            /// ABC,"$x y".
            /// </summary>
            public string getStringVals()
            {
                System.Text.StringBuilder builder = new System.Text.StringBuilder();
                for (int i = 0; i <= Val.Count - 1; i++)
                {
                    if (builder.Length != 0) builder.Append(",");
                    if (Val[i].Contains("$"))
                    {
                        Val[i] = Val[i].ToLower();
                    }
                    if (!Val[i].Contains("$") && !Name.Equals("startfilter", StringComparison.InvariantCultureIgnoreCase))
                    {
                        Val[i] = Val[i].ToUpper();
                    }
                    if (!Name.Equals("startfilter", StringComparison.InvariantCultureIgnoreCase))
                    {
                        if (Val[i].ToString().Trim().Contains(" "))
                        {
                            builder.Append("\"" + Val[i] + "\"");
                            continue;
                        }
                    }
                    builder.Append(Val[i].Trim());
                }
                return builder.ToString();
            }
            /// <summary>
            /// Writes each parameter as "-key value " with a trailing space. Empty values are
            /// skipped, except for indent, which is always written. Any value containing '$' is
            /// lowercased. Other values are uppercased and quoted when they hold a space, except
            /// prompt and func, which are always quoted and keep their case. Example: {name: "ab
            /// c", indent: ""} gives -name "AB C" -indent followed by two spaces.
            /// </summary>
            public string getStringParameters()
            {
                System.Text.StringBuilder builder = new System.Text.StringBuilder();
                foreach (KeyValuePair<string, string> par in Parameters)
                {
                    System.Text.StringBuilder sb = new System.Text.StringBuilder(par.Value);
                    if (par.Key.Equals("prompt", StringComparison.InvariantCultureIgnoreCase) || par.Key.Equals("func", StringComparison.InvariantCultureIgnoreCase))
                    {
                        sb.Insert(0, "\"");
                        sb.Insert(sb.Length, "\"");
                    }
                    if ((!par.Key.Equals("indent", StringComparison.InvariantCultureIgnoreCase) && !par.Value.Equals("")) || par.Key.Equals("indent", StringComparison.InvariantCultureIgnoreCase))
                    {
                        if (sb.ToString().Contains("$"))
                        {
                            sb = sb.Replace(sb.ToString(), sb.ToString().ToLower());
                        }
                        if (!sb.ToString().Contains("$") && !par.Key.Equals("prompt", StringComparison.InvariantCultureIgnoreCase) && !par.Key.Equals("func", StringComparison.InvariantCultureIgnoreCase) && sb.Length > 0)
                        {
                            sb = sb.Replace(sb.ToString(), sb.ToString().ToUpper());
                            if (!par.Key.Equals("startfilter", StringComparison.InvariantCultureIgnoreCase))
                            {
                                if (sb.ToString().Trim().Contains(" "))
                                {
                                    sb.Insert(0, "\"");
                                    sb.Insert(sb.Length, "\"");
                                }
                            }
                        }
                        builder.Append("-" + par.Key.Trim() + " " + sb.ToString().Trim() + " ");
                    }

                }
                return builder.ToString();
            }
        }

        }
}
