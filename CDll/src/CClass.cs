/*
 * Provides a parameterless class whose one method returns a fixed text.
 */
using System;

namespace CDll
{
    public class CClass
    {
        public CClass()
        {

        }

        /// <summary>
        /// 产生字符串
        /// </summary>
        public String makeStr()
        {
            // Returns the same literal on every call, using no instance state.
            return "cDll make String...Modify...";
        }
    }
}
