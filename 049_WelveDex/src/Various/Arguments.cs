using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace WelveDex.Various {
    /// <summary>
    /// Parses -key, --key and /key switches, with a value after = or in the next token. All other
    /// tokens become sequential parameters.
    /// </summary>
    public class Arguments {
        // Variables
        readonly Dictionary<string,string> _parameters;

        // Properties

        public List<string> SequentialParameters { get; private set; }

        public Dictionary<string,string> Parameters { get { return _parameters; } }

        // Constructor
        public Arguments(IEnumerable<string> args, bool ignorecase) {
            // Initialize variables
            SequentialParameters = new List<string>();
            _parameters = new Dictionary<string, string>();

            // Splits into at most 3 parts. "--mode=fast" gives "", "mode", "fast"; "-v" gives "",
            // "v"; "a.dwg" gives one part.
            Regex spliter = new Regex(@"^-{1,2}|^/|=", RegexOptions.IgnoreCase | RegexOptions.Compiled);

            // Strips one optional quote at each end. For example, "'C:\x y'" becomes C:\x y.
            Regex remover = new Regex(@"^['""]?(.*?)['""]?$", RegexOptions.IgnoreCase | RegexOptions.Compiled);

            string currentKey = null;

            foreach (string inputRow in args) {
                string[] parameterRow = spliter.Split(inputRow, 3);

                //Se la stringa contiene un path su un file o una dir allora la tratto come un token solo
                if (inputRow.Contains("=")) {
                    var first = inputRow.Substring(0, 1);
                    if (first != "-" && first != "/") {
                        // A token that does not start with a dash or slash is never a key.
                        parameterRow = new string[] { inputRow };
                    }
                }
                switch (parameterRow.Length) {
                    // Found a parameter value (if there is a currentKey then it is a named parameter value,
                    // otherwise it is a sequential parameter
                    case 1:
                        if (currentKey != null) {
                            // Only use the first value
                            if (!_parameters.ContainsKey(currentKey)) {
                                parameterRow[0] = remover.Replace(parameterRow[0], "$1");
                                _parameters.Add(currentKey, parameterRow[0]);
                            }
                            currentKey = null;
                        } else {
                            // Sequential parameter (One-parameter argument)
                            string pars = parameterRow[0];
                            // ignorecase lowers sequential values and keys, but never named
                            // values.
                            if (ignorecase) pars = pars.ToLower();
                            SequentialParameters.Add(pars);
                        }
                        break;
                    // Found just a key (if there is already a key waiting, we need to add that one as a Switch first)
                    // We put the new key up for the next match.
                    case 2:
                        //Si tratta di un parametro argomento
                        if (currentKey != null) {
                            // A key followed directly by another key becomes a switch with the
                            // value "true".
                            if (!_parameters.ContainsKey(currentKey))
                                _parameters.Add(currentKey, "true");
                        }
                        // We'll set this as the key regardless
                        currentKey = (ignorecase) ? parameterRow[1].ToLower() : parameterRow[1];
                        break;
                    // Found a double parameter (named parameter)
                    case 3:
                        if (currentKey != null) {
                            if (!_parameters.ContainsKey(currentKey))
                                _parameters.Add(currentKey, "true");
                        }
                        currentKey = (ignorecase) ? parameterRow[1].ToLower() : parameterRow[1];
                        // Only use the first value
                        if (!_parameters.ContainsKey(currentKey)) {
                            parameterRow[2] = remover.Replace(parameterRow[2], "$1");
                            _parameters.Add(currentKey, parameterRow[2]);
                        }
                        // Reset the key
                        currentKey = null;
                        break;
                }
            }
            // In case a switch is left as the last parameter
            if (currentKey != null) {
                if (!_parameters.ContainsKey(currentKey)) {
                    currentKey = ignorecase ? currentKey.ToLower() : currentKey;
                    _parameters.Add(currentKey, "true");
                }
            }
        }

        // How to tell if a switch exists or to get the value of a switch.
        public string this[string param] {
            // Throws KeyNotFoundException for an absent key, so test with Parameters.ContainsKey
            // first.
            get { return (_parameters[param]); }
        }

    } //Arguments()

}
