/*
 * Generates C# source for an enum declaration from a list of names, and can write text to a file.
 * Convert first checks the list for repeated names. If it finds one, it logs and returns an empty
 * string. Otherwise it builds one member per name, valued by that string's GetHashCode, with an
 * optional default member first.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class StringToEnum
{
    public static string Convert(string enumName, List<string> enums)
    {
        return Convert(enumName, enums, string.Empty, string.Empty);
    }
    public static string Convert(string enumName, List<string> enums, string prefix, string defaultEnum)
    {

        bool isDuplicate = false;
        // Stops at the first repeated pair; a name is never compared with itself.
        for (int i = 0; i < enums.Count && !isDuplicate; i++)
        {
            string t = enums[i];
            for (int j = 0; j < enums.Count && !isDuplicate; j++)
            {
                string a = enums[j];
                if (i != j)
                {
                    if (t == a)
                    {
                        isDuplicate = true;
                    }
                }
                else
                {
                    continue;
                }
            }
        }

        if (isDuplicate)
        {
            Debug.Log("Uh oh. Looks like you've got trouble in one of enum");
        }
        else
        {
            Debug.Log("Your enums are smashing!");
        }

        if (!isDuplicate)
        {
            string s = string.Empty;
            s += "public enum " + enumName + "{\n";

            if (defaultEnum != string.Empty)
            {
                // The default member gets no prefix, and it gets a comma only if list members
                // follow.
                s += "\t" + defaultEnum + " = " + defaultEnum.GetHashCode();
                if (enums.Count > 0)
                {
                    s += ",";
                }
                s += "\n";
            }

            for (int j = 0; j < enums.Count; j++)
            {
                string a = enums[j];
                s += "\t" + prefix + a + " = " + a.GetHashCode();
                // Commas go between members but not after the last; for example, prefix C_ with
                // Red and Blue gives C_Red and C_Blue, each set to the hash of its unprefixed
                // name.
                if (j < enums.Count - 1)
                {
                    s += ",";
                }
                s += "\n";
            }
            s += "}\n";

            return s;
        }
        else
        {
            return string.Empty;
        }
    }

    public static void WriteToFile(string fileTarget,string enumString)
    {
        // The file is created or overwritten, and WriteLine adds a trailing newline.
        StreamWriter writeFile = new StreamWriter(fileTarget);
        writeFile.WriteLine(enumString);
        writeFile.Close();
    }
}
