using System;

namespace IxlaVel.Gaming.Engine
{
    /// <summary>
    /// How a rotating-menu item fires its action: by a tap on the selected item, by arriving at
    /// the selection point, or both.
    /// </summary>
    public enum MenuExecutation
    {
        SelectionTap,
        PitPoint,
        Both
    }

    /// <summary>
    /// What a rotating-menu item's notification carries.
    /// </summary>
    public class MenuEventArgs : EventArgs
    {
        #region Members (Public)

        public string OptionName;
        public string Data;
        public MenuExecutation ExecutationType;

        #endregion

        #region Constructors

        public MenuEventArgs(string optionName, string data, MenuExecutation executationType)
        {
            OptionName = optionName;
            Data = data;
            ExecutationType = executationType;
        }

        #endregion
    }
}
