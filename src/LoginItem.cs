/*
 * Serializable value type that keeps a user name, password and domain together.
 */
using System;

namespace CatChecker.Library
{
    [Serializable]
    public struct LoginItem
    {
        public string user;
        public string pass;
        public string domain;
    }
}
