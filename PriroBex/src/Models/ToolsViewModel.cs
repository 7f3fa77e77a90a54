/*
 * Builds a fixed array of three system tool cards with localized titles and button texts, and
 * keeps one ICommand shared by every button. Each button carries one of the command key constants
 * declared here, so buttons differ only by that key string. UserPinRequireModel is a separate
 * holder for a single bindable command.
 */
using Language;
using System.Windows.Input;

namespace PriroBex.Models
{
    public class ToolsViewModel
    {
        public const string COMMAND_UNLOCK_PIN = "UNLOCK_PIN";
        public const string COMMAND_UNLOCK_PIN_SOPIN = "UNLOCK_PIN_SOPIN";
        public const string COMMAND_CHANGE_PIN = "CHANGE_PIN";
        public const string COMMAND_REQUEST_EXTENDS_CERT = "REQUEST_EXTENDS_CERT";

        public const string COMMAND_EXTENDS_CERT = "EXTENDS_CERT";
        public const string COMMAND_UPDATE_INFO = "UPDATE_INFO";
        public const string COMMAND_SEND_REQUEST_UNLOCK_PIN = "SEND_REQUEST_UNLOCK_PIN";
        /// <summary>
        /// The protected setter means only this class or a subclass can replace the command after
        /// construction.
        /// </summary>
        public ICommand ToolCommand { get; protected set; }
        public ToolsViewModel(ICommand command)
        {
            var lang = LanguageUtil.GetInstance();
            // The cards, in order: unlock with three buttons and Type 2, change PIN with one
            // button and Type 1, and update info with one button and Type 1.
            this.SystemTool = new ToolModel[]
            {
                new ToolModel {
                    Icon = "LockOpenOutline",
                    Title = lang.GetValue(LanguageKey.SYSTOOL_OPEN_LOCK_TITLE),
                    Description = lang.GetValue(LanguageKey.SYSTOOL_OPEN_LOCK_DESC),
                    Commands = new ToolCommand[]{
                            new ToolCommand {
                                // The unlock card's buttons map to the send-request, unlock and
                                // SO-PIN unlock keys. The third button's text is a literal string
                                // rather than a LanguageKey lookup, so it does not change with the
                                // selected language.
                                Text = lang.GetValue(LanguageKey.SYSTOOL_BTN_REQUEST),
                                Command = ToolsViewModel.COMMAND_SEND_REQUEST_UNLOCK_PIN
                            } ,
                            new ToolCommand {
                                Text = lang.GetValue(LanguageKey.SYSTOOL_BTN_OPEN),
                                Command = ToolsViewModel.COMMAND_UNLOCK_PIN
                            },
                            new ToolCommand {
                                Text = "Mở khóa bằng tay",
                                Command = ToolsViewModel.COMMAND_UNLOCK_PIN_SOPIN
                            }
                        },
                   Type = 2

                },

                new ToolModel {
                    Icon = "MultiplicationBox",
                    Title = lang.GetValue(LanguageKey.SYSTOOL_CHANGE_PIN_TITLE),
                    Description = lang.GetValue(LanguageKey.SYSTOOL_CHANGE_PIN_DESC),
                    Commands = new ToolCommand[]{
                            new ToolCommand {
                                Text = lang.GetValue(LanguageKey.SYSTOOL_BTN_CHANGE_PIN),
                                Command = ToolsViewModel.COMMAND_CHANGE_PIN
                            }
                        },
                    Type = 1
                },

                new ToolModel {
                   Icon = "AccountOutline",
                   Title = lang.GetValue(LanguageKey.SYSTOOL_UPDATE_INFO_TITLE),
                   Description = lang.GetValue(LanguageKey.SYSTOOL_UPDATE_INFO_TITLE_DESC),
                   Commands = new ToolCommand[]{
                           new ToolCommand {
                               Text = lang.GetValue(LanguageKey.SYSTOOL_UPDATE_INFO_BTN),
                               Command = ToolsViewModel.COMMAND_UPDATE_INFO
                           }
                       },
                   Type = 1
               }

            };
            // The command is stored only after all cards are built, and it is not checked for
            // null.
            this.ToolCommand = command;
        }
        public ToolModel[] SystemTool { get; set; }
    }

    /// <summary>
    /// Holds only a bindable ICommand and has no link to the tool cards above.
    /// </summary>
    public class UserPinRequireModel
    {
        public ICommand Command { get; set; }
    }
}
