/*
 * Builds one registry of commands keyed by each command's Name, then runs a command by that name
 * and renders a help listing from the same entries.
 */
using System;
using System.Collections.Generic;
using QsControlPanel.Commands;

namespace QsControlPanel.Core
{
    public class CommandsManager
    {
        private Dictionary<string, Command> _commands;

        public CommandsManager()
        {
            _commands = new Dictionary<string, Command>();


            /* Qui inseriamo le chiavi delle opzioni
            * e la descrizione di quello che fanno */




            Command command = new OpenTicketCommand();
            // Assigning through the indexer means a later command with the same Name replaces an
            // earlier one instead of throwing.
            _commands[command.Name] = command;



            command = new SupremoCommand();
            _commands[command.Name] = command;


            command = new TeamViewerCommand();
            _commands[command.Name] = command;


            command = new QsUpdaterCommand();
            _commands[command.Name] = command;


            command = new ShowLogsFormCommand();
            _commands[command.Name] = command;




            command = new ShowQsControlPanelArguments();
            _commands[command.Name] = command;
        }




        public void Run( string cmdName )
        {
            // One leading slash is stripped, so "/openticket" and "openticket" both match; lookup
            // uses the dictionary's default case-sensitive comparer, and an unknown name does
            // nothing.
            cmdName = cmdName.StartsWith( "/" ) ? cmdName.Substring( 1 ) : cmdName;

            if ( _commands.ContainsKey( cmdName ) ) {
                _commands[cmdName].Run();
            }
        }




        public string GetCommandsHelp()
        {
            string result = "";
            foreach ( var command in _commands.Values ) {
                // The slash is added back, giving e.g. "\n/openticket: description\n" per command,
                // in the dictionary's enumeration order.
                result += String.Format( "\n/{0}: {1}\n" , command.Name , command.Description );
            }
            return result;
        }
    }
}
