/*
 * Provides a class whose method returns one fixed string.
 */
using System;

namespace ADll
{
    public class AClass
    {
        //Constuctor
        public AClass()
        { 
        }

        /// <summary>
        /// Returns identical text on every call, independent of instance state.
        /// </summary>
        public string makeStr()
        {
            return "ADll make String...";
        }
    }
}
