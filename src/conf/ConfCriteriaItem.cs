using System;
using CatChecker.Library;

namespace CatChecker.conf
{
    /// <summary>
    /// One criteria element of a property in the settings file: its text and the state it stands for.
    /// </summary>
    public class ConfCriteriaItem
    {
        private string _criteria;
        private StateViewer.state _state;

        public string criteria
        {
            get { return _criteria; }
        }

        public StateViewer.state state
        {
            get { return _state; }
        }

        public ConfCriteriaItem(String criteria, StateViewer.state state)
        {
            _criteria = criteria;
            _state = state;
        }
    }
}
