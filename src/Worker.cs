/*
 * Declares two string keys, for the state message and the data, on an abstract base class.
 */
namespace CatChecker.Library
{
    public abstract class Worker
    {
        public const string DD_STATE_MSG = "stateMsg";
        public const string DD_DATA = "data";       

    }
}
