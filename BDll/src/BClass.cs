/*
 * Defines a class whose single method returns a fixed, unchanging string literal.
 */
using System;
namespace BDll{
    public class BClass{
        public BClass(){
        }

        public string makeStr() {
            return "BDll make String...Modify...Add..ok2";
        }
    }
}
