/*
 * Splits a command line into space-separated --key=value tokens and stores them in a static
 * dictionary that GetValue reads. ParseCommandLine must run first, and each call that finds a --
 * clears the earlier contents.
 */
using UnityEngine;
using System.Collections.Generic;

class CommandLineParser
{

    ~CommandLineParser()
    {
        m_command_map.Clear();
        m_command_map = null;
    }

    /// <summary>
    /// Text before the first -- is dropped and the rest is cut at spaces, so values cannot contain
    /// spaces, e.g. "game.exe --a=1 --b=x" gives {a:1, b:x}. Returns false when no -- appears or a
    /// token has no =, leaving keys added before it in the map.
    /// </summary>
    public static bool ParseCommandLine(string line_str)
    {
        //--hequ_test=test --hequ_add=action

        int first_command_index = line_str.IndexOf("--");

        if(first_command_index == -1)
        {
            return false;
        }

        string command_str = line_str.Substring(first_command_index) ;

        List<string> param_list = new List<string>();
        while(true)
        {
            int key_index = command_str.IndexOf("--");
            int value_index = command_str.IndexOf(" ",key_index + 1);

            int substr_len = value_index - key_index;

            if(key_index == -1)
            {
                break;
            }
            if(value_index == -1)
            {
                substr_len = command_str.Length - key_index;
            }

            string command_key_value = command_str.Substring(key_index,substr_len);
            param_list.Add(command_key_value);

            if(value_index == -1)
            {
                break;
            }

            //go to next command
            command_str = command_str.Substring(value_index + 1);

        }

        // Cleared only after a -- was found, so a call that returns false early keeps the previous
        // entries.
        m_command_map.Clear();
        foreach(string key_value in param_list)
        {
            if(!key_value.StartsWith("--"))
            {
                return false;
            }

            string key_value_no_back = string.Empty;
            key_value_no_back = key_value.Substring(2);
            int param_index = key_value_no_back.IndexOf("=");

            if(param_index == -1)
            {
                return false;
            }

            // Splits at the first =, so "--url=a=b" maps url to "a=b"; a repeated key makes Add
            // throw.
            string command_key = key_value_no_back.Substring(0,param_index);
            string command_val = key_value_no_back.Substring(param_index + 1);
            m_command_map.Add(command_key,command_val);
        }


        return true;
    }

    /// <summary>
    /// Returns an empty string for a missing key, so an absent key and an empty value look the
    /// same.
    /// </summary>
    public static string GetValue(string key)
    {
        if (m_command_map.ContainsKey(key))
        {
            return m_command_map[key];
        }
        return string.Empty;
    }

    public static Dictionary<string, string> m_command_map = new Dictionary<string, string>();
}
