/*
 * Asks Windows for the active keyboard layout identifier through user32's GetKeyboardLayoutName.
 * It reports whether that identifier is one of a fixed list treated as AZERTY.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace WelviDex {
    internal static class KeyboardLayout {
      	private const int KL_NAMELENGTH = 9;

				private static System.Collections.Generic.Dictionary<string, int> Dict;

        [DllImport("user32.dll")]
        private static extern bool GetKeyboardLayoutName([Out] StringBuilder pwszKlid);

    		//https://docs.microsoft.com/en-us/windows/win32/intl/language-identifier-constants-and-strings

        public static bool IsAzertyKeyboard() {
            // The capacity is set up front because the native call writes its result into this
            // buffer.
            var layoutCode = new StringBuilder(KL_NAMELENGTH);

            // When the API call fails, or can't be made where user32 is absent, the layout is
            // treated as not AZERTY.
            try {
                if (!GetKeyboardLayoutName(layoutCode)) {
                    return false;
                }
            } catch (System.DllNotFoundException) {
                return false;
            }

            // An empty name returns false without reaching the switch.
            if (layoutCode == null || layoutCode.ToString() == string.Empty) {
								return false;
            }

		        // Matching is exact and case-sensitive, so an identifier that is not listed here,
		        // or is reported in a different case, returns false. Adding a case here makes that
		        // layout count as AZERTY.
		        switch(layoutCode.ToString()){
		          case "00020401":
		            return true;
		          case "00000813": //Belgium netherland
		            return true;
		          case "0001080C": //Belgium French
		            return true;
		          case "0000080C": //Belgium French
		            return true;
		          case "00020427":
		            return true;
		          case "00000427": //Lithuania
		            return true;
		          case "0002083B": //Sweden Optional
		            return true;
		          case "0001043B":
		            return true;
		          case "00000488": //Wolof
		            return true;
		          case "00000442":
		            return true;
		          case "0000040C": //French Std
		            return true;
        }

				return false;
		  }
    }
}
