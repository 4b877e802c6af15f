/*
 * Loads numbered message strings from a binary file and looks text up by a 32-bit hash of that
 * text. The constructors fix the folder and file name: the application base folder when the file
 * is there, otherwise a QS folder under Common Program Files. Load clears the table and refills it
 * through LoadXmx. IMSG hashes its argument with CheckSum and returns the stored string for that
 * key, or the argument itself when there is none. Load failures leave a message readable through
 * GetLastError.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace TorteLor.Utils
{
    public class XMX
    {

        private string _filename;
        private string _path;
        /// <summary>
        /// Per instance, so each table belongs to its own file: each Load clears only this
        /// instance's table.
        /// </summary>
        private Dictionary<int, string> _messages;
        /// <summary>
        /// Set only when a load fails and never cleared, so after a later successful Load it still
        /// holds the earlier message.
        /// </summary>
        private string _error;

        private const string _xmxDefaultFileName = "messages.xmx";
        /// <summary>
        /// The folder is chosen once, here; if the file appears in the base folder later, this
        /// instance keeps the earlier choice.
        /// </summary>
        public XMX()
        {
            _filename = _xmxDefaultFileName;
            string AssemblyPath = XMX.AssemblyPath();
            string FileComuniQS = XMX.FileComuniQS();
            if (File.Exists(System.IO.Path.Combine(AssemblyPath, _filename)))
            {
                _path = AssemblyPath;
            }
            else
            {
                _path = FileComuniQS;
            }
            _messages = new Dictionary<int, string>();
        }

        /// <summary>
        /// Throws ArgumentNullException for an empty name as well as a null one.
        /// </summary>
        public XMX(String FileName)
        {
            if ((String.IsNullOrEmpty(FileName)) == true)
            {
                throw new ArgumentNullException("FileName");
            }
            _filename = FileName;
            string AssemblyPath = XMX.AssemblyPath();
            string FileComuniQS = XMX.FileComuniQS();
            if (File.Exists(System.IO.Path.Combine(AssemblyPath, _filename)))
            {
                _path = AssemblyPath;
            }
            else
            {
                _path = FileComuniQS;
            }
            _messages = new Dictionary<int, string>();
        }

        /// <summary>
        /// Uses the folder exactly as given, with no existence check; a missing file shows up only
        /// as a false return from Load.
        /// </summary>
        public XMX(String FilePath, String FileName)
        {
            if ((String.IsNullOrEmpty(FilePath)) == true)
            {
                throw new ArgumentNullException("FilePath");
            }
            if ((String.IsNullOrEmpty(FileName)) == true)
            {
                throw new ArgumentNullException("FileName");
            }
            _filename = FileName;
            _path = FilePath;
            _messages = new Dictionary<int, string>();
        }

        public string FileName
        {
            get { return _filename; }
        }

        public string Path
        {
            get { return _path; }
        }

        public string FullFileName
        {
            get { return System.IO.Path.Combine(_path, _filename); }
        }

        /// <summary>
        /// Returns the live table, which the next Load clears.
        /// </summary>
        public Dictionary<int, string> Dizionario
        {
            get
            {
                return _messages;
            }
        }
        public string GetLastError()
        {
            return _error;
        }
        /// <summary>
        /// The table is cleared first, so after a failed load it holds only the entries read before
        /// the error.
        /// </summary>
        public bool Load()
        {
            _messages.Clear();
            return LoadXmx(System.IO.Path.Combine(_path, _filename), ref _messages, ref _error, Encoding.GetEncoding(1252));
        }
        public bool Load(Encoding encoding)
        {
            _messages.Clear();
            return LoadXmx(System.IO.Path.Combine(_path, _filename), ref _messages, ref _error, encoding);
        }

        public string IMSG(string strMessage)
        {
            string temp = "";
            uint nRetKey;
            try
            {
                // Convert.ToByte throws OverflowException for any character above 255; such text
                // is returned unchanged.
                nRetKey = CheckSum(strMessage);
            }
            catch (OverflowException)
            {
                return strMessage;
            }

            // The unchecked cast maps hashes with the top bit set to negative keys, which matches
            // the signed Int32 keys read from the file.
            if (_messages.ContainsKey((int)nRetKey) == false)
            {
                temp = strMessage;
            }
            else
            {
                temp = _messages[(int)nRetKey];
            }

            return temp;
        }
        /// <summary>
        /// For each character, shifts the state left eight times. Each shift XORs in the
        /// character's byte times three and, when the bit shifted out was set, a fixed constant.
        /// Empty text returns the starting value.
        /// </summary>
        public static uint CheckSum(string msg)
        {
            uint crc2 = 0x9AE9AB8C;	//= 2599005068.

            byte bbb;
            bool topbit;

            int len = msg.Length;

            for (int j = 0; j < len; j++)
            {
                //Sostituzione di ord(xxx.substr(j,1)) con System.Convert.ToByte
                bbb = System.Convert.ToByte(msg[j]);

                for (int i = 0; i < 8; i++)
                {
                    topbit = ((crc2 & 0x80000000) != 0);
                    crc2 <<= 1;
                    // The byte times three is at most 765, so this touches only the low ten bits.
                    crc2 ^= (uint)bbb * 3;
                    if (topbit) crc2 ^= 0x77073096;
                }


            }


            return crc2;
        }
        private static string FileComuniQS()
        {
            string FullFileName = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonProgramFiles), "QS");

            return FullFileName;
        }

        private static string AssemblyPath()
        {
            string FullFileName = System.AppDomain.CurrentDomain.BaseDirectory;

            return FullFileName;
        }
        /// <summary>
        /// Returns false with errormsg set for a missing file, an empty file, a wrong header or any
        /// read error. The catch also covers a duplicate key rejected by Add and a negative length
        /// passed to ReadBytes.
        /// </summary>
        private static bool LoadXmx(String FullFileName, ref Dictionary<int, string> dict, ref String errormsg, Encoding encoding)
        {
            /// Legge e decodifica un XMX ritornando il dizionario delle stringhe.
            /// NOTA: il file e' codificato nella codifica passata (di default Windows CodePage 1252).
            /// 
            /// ****************************** FORMATO FILE XMX *********************************
            /// 
            /// FILE XMX ------| HEADER |------------------------------------------------------
            ///                | INT32  |    = 319 [Intestazione]
            /// ------------------------------------------------------------------------------
            /// 
            /// 
            /// -------------------------------------- STRINGA (ogni stringa e' composta da {key+value})
            /// %Key           | [INT32]|	 [id univoco della stringa da decodificare]
            /// %Char          | [INT16]|	 [numero di byte del valore]
            /// %Value         | [MIX] |    testo terminato da \0
            /// ------------------------------------------------------------------------------
            /// 
            /// ------------------------------------------------------------------------------
            /// ******************************* FINE DELLA STRUTTURA *************************
            /// 

            bool ret;

            //Inizializzazione di stream
            BinaryReader XmxStream = null;

            //Se il file non esiste segnalo ed esco subito!
            if (!File.Exists(FullFileName))
            {
                errormsg = "File not found: " + FullFileName;
                return false;
            }

            try
            {
                XmxStream = new BinaryReader(File.OpenRead(FullFileName));
                if (XmxStream.PeekChar() == -1)
                {
                    XmxStream.Close();
                    errormsg = "Empty file : " + FullFileName;
                    return false;

                }
                // The first four bytes must read as the Int32 value 319.
                if (XmxStream.ReadInt32() != 319)
                {
                    XmxStream.Close();
                    errormsg = "Invalid file format: " + FullFileName;
                    return false;

                }

                // Runs only while more than six bytes remain, the size of a four-byte key plus a
                // two-byte length.
                while (XmxStream.BaseStream.Position < XmxStream.BaseStream.Length - 6)
                {

                    int chiave = XmxStream.ReadInt32();
                    short lunghezza = XmxStream.ReadInt16();
                    // At end of file ReadBytes returns fewer bytes instead of throwing; an empty
                    // result ends the loop.
                    byte[] bytes = XmxStream.ReadBytes(lunghezza);
                    if (bytes.Length == 0) break;
                    // The last byte is the terminator and is dropped: length 4 with bytes a, b, c,
                    // 0 gives "abc".
                    string valore = encoding.GetString(bytes, 0, bytes.Length - 1);

                    dict.Add(chiave, valore);
                }
                XmxStream.Close();
            }
            catch
            {
                if (XmxStream != null) XmxStream.Close();
                errormsg = "Unexpected end of file: " + FullFileName;
                return false;
            }


            return ret = true;
        }
    }
}
