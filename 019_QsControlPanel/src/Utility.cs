using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;

using QsControlPanel.Forms;

namespace QsControlPanel
{
    public static class Utility
    {
        /// <summary>
        /// Writes the given files into a new zip at destFile, replacing any existing file. Every
        /// failure, such as a missing input file, is only written to Trace, so callers get no
        /// error.
        /// </summary>
        public static void Zip(string destFile, string[] files, bool showProgressBar = true)
        {
            try
            {
                using (ZipOutputStream s = new ZipOutputStream(File.Create(destFile)))
                {
                    // Level 3 on SharpZipLib's 0 to 9 scale favours speed over size.
                    s.SetLevel(3);
                    // With no password, entries are not encrypted.
                    s.Password = null;
                    foreach (string file in files)
                    {
                        FileInfo fi = new FileInfo(file);
                        // Entries use the file name only, so inputs with the same name in
                        // different folders produce entries with the same name.
                        ZipEntry entry = new ZipEntry(Path.GetFileName(file));
                        entry.DateTime = fi.LastWriteTime;
                        // Size is set before PutNextEntry so the entry header can carry it.
                        entry.Size = fi.Length;
                        s.PutNextEntry(entry);
                        byte[] buffer = new byte[4096];
                        using (FileStream stream = File.OpenRead(file))
                        {
                            StreamUtils.Copy(stream, s, buffer);
                        }
                        // Finishes the current entry before the next PutNextEntry starts another.
                        s.CloseEntry();
                    }
                    // Makes Close also close the FileStream from File.Create, which releases the
                    // file handle.
                    s.IsStreamOwner = true;
                    s.Close();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(String.Format("Utility.Zip Error: {0}", ex.Message));
            }
        }
        
        /// <summary>
        /// The caption is the company name from the entry assembly's file version info.
        /// </summary>
        public static System.Windows.Forms.DialogResult VisMsg(string msg)
        {
            return DevExpress.XtraEditors.XtraMessageBox.Show(msg, QsControlPanelApplication.CompanyName);
        }

        public static System.Windows.Forms.DialogResult VisMsg(string msg, System.Windows.Forms.MessageBoxButtons btn, System.Windows.Forms.MessageBoxIcon icon)
        {
            return DevExpress.XtraEditors.XtraMessageBox.Show(msg, QsControlPanelApplication.CompanyName, btn, icon);
        }
        
        /// <summary>
        /// Example: 5 minutes gives 300000. Inputs above 35791 exceed int.MaxValue, and in the
        /// default unchecked context the result wraps.
        /// </summary>
        public static int ConvertMinuteToMillisecond(int minute)
        {
            return minute * 60000;
        }

        /// <summary>
        /// Represents an e-mail message that can be shown via MAPI.
        /// </summary>
        public class MapiMailMessage
        {
            /// <summary>
            /// The subject of this <see cref="MapiMailMessage"/>.
            /// </summary>
            private string _subject;
            /// <summary>
            /// The body of this <see cref="MapiMailMessage"/>.
            /// </summary>
            private string _body;
            /// <summary>
            /// The recipients of this <see cref="MapiMailMessage"/>.
            /// </summary>
            private RecipientCollection _recipientCollection;
            /// <summary>
            /// The file attachments of this <see cref="MapiMailMessage"/>.
            /// </summary>
            ArrayList _files;
            private ManualResetEvent _manualResetEvent;
            
            /// <summary>
            /// Create a new instance of the <see cref="MapiMailMessage"/> class.
            /// </summary>
            public MapiMailMessage()
            {
                // ArrayList accepts any object, but only string entries become attachment paths.
                _files = new ArrayList();
                _recipientCollection = new RecipientCollection();
                // Starts unsignalled so ShowDialog waits for the worker thread.
                _manualResetEvent = new ManualResetEvent(false);
            }
            
            /// <summary>
            /// Create a new instance of the <see cref="MapiMailMessage"/> class.
            /// </summary>
            /// <param name="subject">The subject of the <see cref="MapiMailMessage"/> to send.</param>
            public MapiMailMessage(string subject) : this()
            {
                _subject = subject;
            }
            
            /// <summary>
            /// Create a new instance of the <see cref="MapiMailMessage"/> class.
            /// </summary>
            /// <param name="subject">The subject of the <see cref="MapiMailMessage"/> to send.</param>
            /// <param name="body">The body of the <see cref="MapiMailMessage"/> to send.</param>
            public MapiMailMessage(string subject, string body) : this()
            {
                _subject = subject;
                _body = body;
            }
            
            /// <summary>
            /// Get or set the subject of the <see cref="MapiMailMessage"/> to send.
            /// </summary>
            public string Subject
            {
                get
                {
                    return _subject;
                }
                set
                {
                    _subject = value;
                }
            }
            
            /// <summary>
            /// Get or set the body of the <see cref="MapiMailMessage"/> to send.
            /// </summary>
            public string Body
            {
                get
                {
                    return _body;
                }
                set
                {
                    _body = value;
                }
            }
            
            /// <summary>
            /// The <see cref="RecipientCollection"/> of this <see cref="MapiMailMessage"/>.
            /// </summary>
            public RecipientCollection Recipients
            {
                get
                {
                    return _recipientCollection;
                }
            }
            
            /// <summary>
            /// The list of file attachments of this <see cref="MapiMailMessage"/>.
            /// </summary>
            public ArrayList Files
            {
                get
                {
                    return _files;
                }
            }
            
            /// <summary>
            /// Show the message.
            /// </summary>
            public void ShowDialog()
            {
                // The mail is shown on a worker thread so the caller is not held by the mail
                // client window. The event in _ShowMail decides when the caller may continue.
                Thread threadMail = new Thread(new ThreadStart(_ShowMail));
                threadMail.IsBackground = true;
                
                // The MAPI call runs on its own STA thread. IsBackground keeps this thread from
                // holding the process open after the main thread exits.
                threadMail.SetApartmentState(ApartmentState.STA);
                threadMail.Start();
                
                // Waits only until the worker thread has filled in the native message, not until
                // the mail is sent or closed.
                _manualResetEvent.WaitOne();
                // Resetting lets a later ShowDialog on the same instance wait again instead of
                // passing straight through.
                _manualResetEvent.Reset();
            }
            
            /// <summary>
            /// Show the message on the calling thread.
            /// </summary>
            public void Show()
            {
                try
                {
                    // Runs on the calling thread, which stays blocked until MAPISendMail returns.
                    // Any exception is shown in a message box instead of being thrown.
                    _ShowMail();
                }
                catch (Exception ex)
                {
                    Utility.VisMsg(ex.Message);
                }
            }
            
            /// <summary>
            /// Execute the Thread to send MAPI message.
            /// </summary>
            /// <param name="ignore">ignore this parameter.</param>
            private void _ShowMail(object ignore)
            {
                MAPIHelperInterop.MapiMessage message = new MAPIHelperInterop.MapiMessage();
                // The using block frees the native recipient array after the send. The message
                // holds only its pointer, so that pointer must not be used after this block.
                using (RecipientCollection.InteropRecipientCollection recipients = _recipientCollection.GetInteropRepresentation())
                {
                    message.Subject = _subject;
                    message.NoteText = _body;
                    message.Recipients = recipients.Handle;
                    message.RecipientCount = _recipientCollection.Count;
                    
                    if (_files.Count > 0)
                    {
                        // More than 100 files gives a zero pointer and a FileCount of 0, so the
                        // message is shown without attachments and no error is reported.
                        message.Files = _AllocAttachments(out message.FileCount);
                    }

                    // Set once the native message is built but before MAPISendMail, so ShowDialog
                    // returns while the mail client window may still be open. Moving it after the
                    // call would block the caller until the client returns.
                    _manualResetEvent.Set();
                    
                    // MapiMessage is a class, so it is marshalled as a pointer to its fields. The
                    // field order in MapiMessage, MapiRecipDesc and MapiFileDescriptor must match
                    // the native layout. Strings in these classes marshal as ANSI by default.
                    int code = MAPIHelperInterop.MAPISendMail(IntPtr.Zero, IntPtr.Zero, message, 8, 0);
                    
                    // Attachment memory is freed only after MAPISendMail returns, because the mail
                    // client reads the native descriptors during the call.
                    if (_files.Count > 0)
                    {
                        _DeallocFiles(message);
                    }

                    // Any non-zero result is shown to the user as a message box, including code 1
                    // for a user who cancelled.
                    if (code != 0)
                    {
                        _LogErrorMapi(code);
                    }
                }
            }
            
            /// <summary>
            /// Dealloc the memory of the attachments of the MapiMessage.
            /// </summary>
            /// <param name="message">The MapiMessage to deallocate the memory from.</param>
            private void _DeallocFiles(MAPIHelperInterop.MapiMessage message)
            {
                // Nothing was allocated when the file list was empty or held more than 100
                // entries.
                if (message.Files == IntPtr.Zero)
                {
                    return;
                }
                
                Type mapiFileDescType = typeof(MapiFileDescriptor);
                int fileDescSize = Marshal.SizeOf(mapiFileDescType);
                IntPtr fileDescPtr = message.Files;
                for (int i = 0; i < message.FileCount; i++)
                {
                    // DestroyStructure frees the strings StructureToPtr allocated for path and
                    // name. It must run on every element before the array block itself is freed.
                    Marshal.DestroyStructure(fileDescPtr, mapiFileDescType);
                    fileDescPtr = (IntPtr) ((long)fileDescPtr + fileDescSize);
                }
                Marshal.FreeHGlobal(message.Files);
            }
            
            /// <summary>
            /// Alloc memory for the file attachments.
            /// </summary>
            /// <param name="fileCount">out parameter of the file count.</param>
            /// <returns>A pointer to a MapiFileDescriptor[]. Out parameter fileCount will tell how many files are there.</returns>
            private IntPtr _AllocAttachments(out int fileCount)
            {
                fileCount = 0;
                if (_files == null)
                {
                    return IntPtr.Zero;
                }
                
                // Accepts 1 to 100 attachments. Outside that range nothing is allocated and
                // fileCount stays 0.
                if ((_files.Count <= 0) || (_files.Count > 100))
                {
                    return IntPtr.Zero;
                }
                
                int fileDescSize = Marshal.SizeOf(typeof(MapiFileDescriptor));
                // One contiguous block holds all the descriptors; for example, 3 files take 3 ×
                // fileDescSize bytes.
                IntPtr fileDescArrayPtr = Marshal.AllocHGlobal(_files.Count * fileDescSize);
            
                // A single descriptor object is reused. StructureToPtr copies its fields into
                // native memory on each pass, so changing it later does not touch earlier entries.
                MapiFileDescriptor fileDesc = new MapiFileDescriptor();
                // -1 keeps each attachment from being placed at a position inside the body text.
                fileDesc.position = -1;
                IntPtr currentFileDescPtr = fileDescArrayPtr;
                for (int i = 0; i < _files.Count; i++)
                {
                    // An entry that is not a string becomes null, which gives a null path and a
                    // null name.
                    string path = _files[i] as string;
                    fileDesc.name = System.IO.Path.GetFileName(path);
                    fileDesc.path = path;
                    // false because the block from AllocHGlobal holds no earlier strings to free.
                    Marshal.StructureToPtr(fileDesc, currentFileDescPtr, false);
                    // The pointer is advanced through long so the arithmetic works for both 32-bit
                    // and 64-bit pointers.
                    currentFileDescPtr = (IntPtr) ((long)currentFileDescPtr + fileDescSize); //increment the pointer
                }
                fileCount = _files.Count;
                return fileDescArrayPtr;
            }
            
            /// <summary>
            /// Show the message.
            /// </summary>
            private void _ShowMail()
            {
                _ShowMail(null);
            }
            
            /// <summary>
            /// Log MAPI error message.
            /// </summary>
            /// <param name="errorCode">MAPI error code.</param>
            private void _LogErrorMapi(int errorCode)
            {
                string errorMsg = string.Empty;
                // Codes not listed here, such as 7, leave errorMsg empty, so an empty message box
                // is shown.
                switch (errorCode)
                {
                    case 1: errorMsg = "User Aborted."; break;
                    case 2: errorMsg = "MAPI Failure."; break;
                    case 3: errorMsg = "Login Failure."; break;
                    case 4: errorMsg = "MAPI Disk full."; break;
                    case 5: errorMsg = "MAPI Insufficient memory."; break;
                    case 6: errorMsg = "MAPI Block too small."; break;
                    case 8: errorMsg = "MAPI Too many sessions."; break;
                    case 9: errorMsg = "MAPI too many files."; break;
                    case 10: errorMsg = "MAPI too many recipients."; break;
                    case 11: errorMsg = "MAPI Attachment not found."; break;
                    case 12: errorMsg = "MAPI Attachment open failure."; break;
                    case 13: errorMsg = "MAPI Attachment Write Failure."; break;
                    case 14: errorMsg = "MAPI Unknown recipient."; break;
                    case 15: errorMsg = "MAPI Bad recipient type."; break;
                    case 16: errorMsg = "MAPI No messages."; break;
                    case 17: errorMsg = "MAPI Invalid message."; break;
                    case 18: errorMsg = "MAPI Text too large."; break;
                    case 19: errorMsg = "MAPI Invalid session."; break;
                    case 20: errorMsg = "MAPI Type not supported."; break;
                    case 21: errorMsg = "MAPI Ambiguous recipient."; break;
                    case 22: errorMsg = "MAPI Message in use."; break;
                    case 23: errorMsg = "MAPI Network failure."; break;
                    case 24: errorMsg = "MAPI Invalid edit fields."; break;
                    case 25: errorMsg = "MAPI Invalid Recipients."; break;
                    case 26: errorMsg = "MAPI Not supported."; break;
                    case 999: errorMsg = "MAPI No Library."; break;
                    case 998: errorMsg = "MAPI Invalid parameter."; break;
                }
                Utility.VisMsg(errorMsg);
            }
            
            /// <summary>
            /// MAPI File attachment structure.
            /// </summary>
            [StructLayout(LayoutKind.Sequential)]
            private class MapiFileDescriptor
            {
                /// <summary>
                /// Reserved, must be 0.
                /// </summary>
                public int reserved = 0;
                /// <summary>
                /// Flags.
                /// </summary>
                public int flags = 0;
                /// <summary>
                /// Relative position of the attachment in the message text; -1 for no appear.
                /// </summary>
                public int position = 0;
                /// <summary>
                /// Path for attachment file.
                /// </summary>
                public string path;
                /// <summary>
                /// Name for attachment.
                /// </summary>
                public string name;
                /// <summary>
                /// Attachment file type.
                /// </summary>
                public IntPtr type = IntPtr.Zero;
            }

            /// <summary>
            /// MAPI PInvoke structures and SendMail wrapper.
            /// </summary>
            internal class MAPIHelperInterop
            {
                /// <summary>
                /// Constant for MAPILogon flag.
                /// </summary>
                public const int MAPI_LOGON_UI = 0x00000001;

                /// <summary>
                /// MAPILogon(..) declaration for PInvoke.
                /// </summary>
                /// <param name="hwnd">A handle to the parent window. Points to the window to use as the owner window for any windows displayed.</param>
                /// <param name="prf">A pointer to a zero-terminated string that contains a user's profile name. This parameter should be NULL unless multiple profiles exist and the client has a specific reason for identifying a profile.</param>
                /// <param name="pw">A pointer to a zero-terminated string that contains the user's password. This parameter should be NULL unless the client specifies a password to be used with logon authentication.</param>
                /// <param name="flg">A set of bit flags that specifies characteristics of the logon process.</param>
                /// <param name="rsv">Reserved; must be zero.</param>
                /// <param name="sess">A pointer to a variable that upon return points to the logged-on session handle.</param>
                /// <returns>An integer error code (winerror.h).</returns>
                [DllImport("MAPI32.DLL", CharSet = CharSet.Ansi)] //Use the default calling convention (DLLImport default == WinApi).
                public static extern int MAPILogon(IntPtr hwnd, string prf, string pw, int flg, int rsv, ref IntPtr sess);
                
                /// <summary>
                /// MAPISendMail(..) declaration for PInvoke.
                /// </summary>
                /// <param name="session">MAPI session handle. If val is zero, defaults to MAPI session preset.</param>
                /// <param name="uiParam">Handle to the parent window.</param>
                /// <param name="message">Message to be sent.</param>
                /// <param name="flg">Send flags.</param>
                /// <param name="rsv">Reserved; must be zero.</param>
                [DllImport("MAPI32.DLL")] //Using Default Calling Convention (WinAPI).
                public static extern int MAPISendMail(IntPtr session, IntPtr hwnd, MapiMessage message, int flg, int rsv);

                /// <summary>
                /// This class should not be instantiated.
                /// </summary>
                private MAPIHelperInterop() {}
                
                /// <summary>
                /// MAPI Message structure wrapper for P/Invoke.
                /// </summary>
                [StructLayout(LayoutKind.Sequential)]
                public class MapiMessage
                {
                    /// <summary>
                    /// Reserved; must be 0.
                    /// </summary>
                    public int Reserved = 0;
                    /// <summary>
                    /// Message subject.
                    /// </summary>
                    public string Subject;
                    /// <summary>
                    /// Message text.
                    /// </summary>
                    public string NoteText;
                    /// <summary>
                    /// Not used.
                    /// </summary>
                    public string MessageType;
                    /// <summary>
                    /// Not used.
                    /// </summary>
                    public string DateReceived;
                    /// <summary>
                    /// Not used.
                    /// </summary>
                    public string ConversationID;
                    /// <summary>
                    /// Not used.
                    /// </summary>
                    public int Flags;
                    /// <summary>
                    /// Not used.
                    /// </summary>
                    public IntPtr Originator = IntPtr.Zero;
                    /// <summary>
                    /// Message Recipient count.
                    /// </summary>
                    public int RecipientCount;
                    /// <summary>
                    /// Message Recipients - MapiRecipDesc structure.
                    /// </summary>
                    public IntPtr Recipients = IntPtr.Zero;
                    /// <summary>
                    /// Message Files - MapiFileDescriptor structure.
                    /// </summary>
                    public int FileCount;
                    /// <summary>
                    /// Message Files - MapiFileDescriptor structure.
                    /// </summary>
                    public IntPtr Files = IntPtr.Zero;
                }
                
                /// <summary>
                /// MAPI Recipient structure wrapper for P/Invoke. Also holds additional informations about recipient.
                /// </summary>
                [StructLayout(LayoutKind.Sequential)]
                public class MapiRecipDesc
                {
                    /// <summary>
                    /// Reserved; must be 0.
                    /// </summary>
                    public int Reserved = 0;
                    /// <summary>
                    /// Recipient Class.
                    /// </summary>
                    public int RecipientClass;
                    /// <summary>
                    /// Display name.
                    /// </summary>
                    public string Name;
                    /// <summary>
                    /// Email address.
                    /// </summary>
                    public string Address;
                    /// <summary>
                    /// Optional size of EntryID in bytes.
                    /// </summary>
                    public int eIDSize = 0;
                    /// <summary>
                    /// Optional Entry ID from Microsoft Mail.
                    /// </summary>
                    public IntPtr EntryID = IntPtr.Zero;
                }
            }
            
            /// <summary>
            /// Represents a recipient of an E-mail message.
            /// </summary>
            public class Recipient
            {
                /// <summary>
                /// The email address of the recipient.
                /// </summary>
                public string Address;
                /// <summary>
                /// The display name of the recipient.
                /// </summary>
                public string DisplayName;        
                /// <summary>
                /// The Recipient Type of the recipient.
                /// </summary>
                public RecipientType RecipientType = RecipientType.To;
                
                /// <summary>
                /// Create a new instance of the <see cref="Recipient"/> class.
                /// </summary>
                /// <param name="address">The email address of the recipient.</param>
                public Recipient(string address)
                {
                    Address = address;
                }
                
                /// <summary>
                /// Create a new instance of the <see cref="Recipient"/> class.
                /// </summary>
                /// <param name="address">The email address of the recipient.</param>
                /// <param name="displayName">The display name of the recipient.</param>
                public Recipient(string address, string displayName)
                {
                    Address = address;
                    DisplayName = displayName;
                }
                
                /// <summary>
                /// Create a new instance of the <see cref="Recipient"/> class.
                /// </summary>
                /// <param name="address">The email address of the recipient.</param>
                /// <param name="recipientType">The type of recipient, to, cc, or bcc.</param>
                public Recipient(string address, RecipientType recipientType)
                {
                    Address = address;
                    RecipientType = recipientType;
                }
                
                /// <summary>
                /// Create a new instance of the <see cref="Recipient"/> class.
                /// </summary>
                /// <param name="address">The email address of the recipient.</param>
                /// <param name="displayName">The display name of the recipient.</param>
                /// <param name="recipientType">The type of recipient, to, cc, or bcc.</param>
                public Recipient(string address, string displayName, RecipientType recipientType)
                {
                    Address = address;
                    DisplayName = displayName;
                    RecipientType = recipientType;
                }
                
                /// <summary>
                /// Gets a <see cref="MapiRecipDesc"/> corresponding this <see cref="Recipient"/>.
                /// </summary>
                /// <returns>The MAPI equivalent of a <see cref="Recipient"/> in the form of a <see cref="MapiRecipDesc"/> object</returns>
                internal MAPIHelperInterop.MapiRecipDesc GetInteropRepresentation()
                {
                    MAPIHelperInterop.MapiRecipDesc interop = new MAPIHelperInterop.MapiRecipDesc();
                    if (DisplayName == null)
                    {
                        // Without a display name, the address is passed as the name and Address is
                        // left null.
                        interop.Name = Address;
                    }
                    else
                    {
                        interop.Name = DisplayName;
                        interop.Address = Address;
                    }
                    // The enum value is written directly as the MAPI recipient class, so
                    // RecipientType values must stay 1, 2 and 3.
                    interop.RecipientClass = (int) RecipientType;
                    return interop;
                }
            }   
            
            /// <summary>
            /// Represents a collection of MapiMailMessage.Recipients.
            /// </summary>
            public class RecipientCollection : CollectionBase
            {
                /// <summary>
                /// Add a <see cref="Recipient"/> to the collection.
                /// </summary>
                /// <param name="value">The <see cref="Recipient"/> to add.</param>
                public void Add(Recipient value)
                {
                    List.Add(value);
                }
                
                /// <summary>
                /// Add a <see cref="Recipient"/> to the collection.
                /// </summary>
                /// <param name="address">The email address of the recipient.</param>
                public void Add(string address)
                {
                    Add(new Recipient(address));
                }
                
                /// <summary>
                /// Add a <see cref="Recipient"/> to the collection.
                /// </summary>
                /// <param name="address">The email address of the recipient.</param>
                /// <param name="displayName">The display name of the recipient.</param>
                public void Add(string address, string displayName)
                {
                    Add(new Recipient(address, displayName));
                }
                
                /// <summary>
                /// Add a <see cref="Recipient"/> to the collection.
                /// </summary>
                /// <param name="address">The email address of the recipient.</param>
                /// <param name="recipientType">The type of recipient, to, cc, or bcc.</param>
                public void Add(string address, RecipientType recipientType)
                {
                    Add(new Recipient(address, recipientType));
                }
                
                /// <summary>
                /// Add a <see cref="Recipient"/> to the collection.
                /// </summary>
                /// <param name="address">The email address of the recipient.</param>
                /// <param name="displayName">The display name of the recipient.</param>
                /// <param name="recipientType">The type of recipient, to, cc, or bcc.</param>
                public void Add(string address, string displayName, RecipientType recipientType)
                {
                    Add(new Recipient(address, displayName, recipientType));
                }
                
                /// <summary>
                /// Gets the <see cref="Recipient"/> at the specified index.
                /// </summary>
                /// <value>The <see cref="Recipient"/> at the specified index.</value>
                public Recipient this[int index]
                {
                    get
                    {
                        return (Recipient) List[index];
                    }
                }
                
                /// <summary>
                /// Gets an interop representation of this <see cref="RecipientCollection"/>.
                /// </summary>
                /// <returns>A <see cref="InteropRecipientCollection"/> representing this <see cref="RecipientCollection"/> object.</returns>
                internal InteropRecipientCollection GetInteropRepresentation()
                {
                    return new InteropRecipientCollection(this);
                }

                /// <summary>
                /// Represents a wrapper class for a array of <see cref="MapiRecipDesc"/> structures.
                /// </summary>
                public struct InteropRecipientCollection : IDisposable
                {
                    /// <summary>
                    /// Native handle (pointer).
                    /// </summary>
                    private IntPtr _handle;
                    /// <summary>
                    /// Number of recipients.
                    /// </summary>
                    private int _count;
                    
                    /// <summary>
                    /// Create a new instance of the InteropRecipientCollection class representing the unmanaged RecipientCollection class.
                    /// </summary>
                    /// <param name="outer">An instance of the RecipientCollection class.</param>
                    public InteropRecipientCollection(RecipientCollection outer)
                    {
                        _count = outer.Count;
                        // An empty collection allocates nothing and leaves the handle zero, which
                        // Dispose skips.
                        if (_count == 0)
                        {
                            _handle = IntPtr.Zero;
                            return;
                        }
                        
                        //Allocate a chunk of unmanaged memory for the array of MapiRecipDesc objects.
                        int interopSize = Marshal.SizeOf(typeof(MAPIHelperInterop.MapiRecipDesc));
                        // One block holds every recipient in list order; for example, 2 recipients
                        // take 2 × interopSize bytes.
                        _handle = Marshal.AllocHGlobal(_count * interopSize);
                        IntPtr currentPtr = _handle;
                        
                        // marshal the elements of the collection one by one
                        foreach(object current in outer)
                        {
                            // Items are cast to Recipient. The public Add overloads only insert
                            // Recipient objects.
                            Marshal.StructureToPtr(((Recipient)current).GetInteropRepresentation(), currentPtr, false);
                            currentPtr = (IntPtr)((long)currentPtr + interopSize);
                        }
                    }
                    
                    /// <summary>
                    /// Gets the native handle (pointer) of the array of <see cref="MapiRecipDesc"/> structures.
                    /// </summary>
                    public IntPtr Handle
                    {
                        get
                        {
                            return _handle;
                        }
                    }

                    /// <summary>
                    /// Disposes this <see cref="InteropRecipientCollection"/> object.
                    /// </summary>
                    public void Dispose()
                    {
                        // Check if we bother to dispose!
                        if(_handle == IntPtr.Zero)
                        {
                            return;
                        }
                        
                        // Release each of the elements of the array
                        Type mapiDescType = typeof(MAPIHelperInterop.MapiRecipDesc);
                        int interopSize = Marshal.SizeOf(mapiDescType);
                        IntPtr currentPtr = _handle;
                        for(int i=0; i < _count; i++)
                        {
                            // Frees the Name and Address strings marshalled for each element
                            // before the array itself is released.
                            Marshal.DestroyStructure(currentPtr, mapiDescType);
                            currentPtr = (IntPtr)((long) currentPtr + interopSize);
                        }
                        
                        // Release the whole array
                        Marshal.FreeHGlobal(_handle);
                        // Zeroing the handle makes a second Dispose on this same instance do
                        // nothing. Because this is a struct, only the instance Dispose is called
                        // on is reset, and copies keep the old handle.
                        _handle = IntPtr.Zero;
                        _count = 0;
                    }
                }
            }
            
            /// <summary>
            /// Simplified MAPI Recipient Class.
            /// </summary>
            public enum RecipientType
            {
                /// <summary>
                /// These numbers are passed unchanged to MAPI as RecipientClass.
                /// </summary>
                To  = 1,
                CC  = 2,
                BCC = 3
            }
        }
    }
}
