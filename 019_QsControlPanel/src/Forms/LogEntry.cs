/*
 * Parses a text log into entries. The file is split wherever a line starts with "- ", and each
 * piece is cut apart by position: a date and a time separated by spaces, then an optional
 * "(level)", an application name and a "[module]" before the first colon, and the message after
 * it. Pieces that are empty or fail to parse yield null and are dropped.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;

namespace QsControlPanel.Forms {

    public class LogEntry {

        public DateTime LogDate { get; set; }
        public string ErrorLevel { get; set; }
        public string Application { get; set; }
        public string Module { get; set; }
        public string Text { get; set; }



        /// <summary>
        /// Trace after the time: " (ERR) App [Mod]: boom" gives name "App" between ")" and "[",
        /// level "ERR", module "Mod" and text "boom".
        /// </summary>
        public static LogEntry LogEntryFromString( string logrow , int? row ) {
            if ( string.IsNullOrEmpty( logrow ) ) {
                return null;
            }

                                   
            try {

              
                string log = logrow;
                // If no space exists, IndexOf gives -1 and Substring throws, which the catch turns
                // into a skipped entry.
                int dateEnd = log.IndexOf( " " , StringComparison.Ordinal );
                string logDate = log.Substring( 0 , dateEnd );
                log = log.Substring( dateEnd + 1 );
                dateEnd = log.IndexOf( " " , StringComparison.Ordinal );

                string logTime = log.Substring( 0 , dateEnd );
                // Unlike the date step, the space is kept here; the bracket searches below do not
                // depend on it.
                log = log.Substring( dateEnd );

                // The time, with its own colons, was cut off above, so this first colon is the
                // separator before the message.
                int appTypeEnd = log.IndexOf( ":" , StringComparison.Ordinal );



              


                string appName = string.Empty;
                int startBracket = log.IndexOf( ")" , StringComparison.Ordinal );

                int endBracket = log.IndexOf( "[" , StringComparison.Ordinal );
                // The name is read before the level because the level step below cuts the text at
                // ")".
                if ( dateEnd != -1 && endBracket != -1 && startBracket < appTypeEnd && endBracket < appTypeEnd ) {
                    appName = log.Substring( startBracket + 1 , endBracket - startBracket - 1 );
                    appName = appName.Trim();
                }


                string appType = string.Empty;

                startBracket = log.IndexOf( "(" , StringComparison.Ordinal );
                endBracket = log.IndexOf( ")" , StringComparison.Ordinal );
           

                if ( dateEnd != -1 && endBracket != -1 && startBracket < appTypeEnd && endBracket < appTypeEnd ) {
                  
                    appType = log.Substring( startBracket + 1 , endBracket - startBracket - 1 );
                    log = log.Substring( endBracket );
                }




                string moduleName = string.Empty;
                startBracket = log.IndexOf( "[" , StringComparison.Ordinal );
                endBracket = log.IndexOf( "]" , StringComparison.Ordinal );




                if ( dateEnd != -1 && endBracket != -1 && startBracket < appTypeEnd && endBracket < appTypeEnd ) {
                    moduleName = log.Substring( startBracket + 1 , endBracket - startBracket - 1 );
                    log = log.Substring( endBracket );
                }


                //最前面的時間日期後面的文字

                dateEnd = log.IndexOf( ":" , StringComparison.Ordinal );
                // Only the first remaining colon separates, so colons inside the message are kept.
                string text = log.Substring( dateEnd + 1 ).Trim();


                // Date and time are rejoined and parsed with the current culture; a mismatch
                // throws and is caught.
                DateTime dateTime = DateTime.Parse( string.Format( "{0} {1}" , logDate , logTime ) );

                return new LogEntry { LogDate = dateTime , ErrorLevel = appType , Application = appName , Module = moduleName , Text = text };



            } catch ( Exception ex1 ) {
                // The failing piece's 1-based index and raw text are traced, and the method
                // returns null.
                Trace.WriteLine( string.Format( "Error reading log entry {0}, text: {1}. Reason: {2}" , row , logrow , ex1.Message ) );
            }
            return null;
        }






        public static List<LogEntry> LogEntriesFromFile( string filePath ) {
            var fileLog = File.ReadAllText( filePath );
            var logList = new List<LogEntry>();
            int row = 0;

            // Multiline lets ^ match at each line start; the "- " marker is removed, and any text
            // before the first marker becomes a piece too.
            string[] datePieces = Regex.Split( fileLog , @"^- " , RegexOptions.Multiline );

            foreach ( var piece in datePieces ) {
                // The count includes skipped pieces, so it matches the piece's position in the
                // file.
                row++;
                var le = LogEntryFromString( piece , row );
                if ( le != null ) {
                    logList.Add( le );
                }

            }
            return logList;
        }



      
    }
}
