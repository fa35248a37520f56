/*
 * Splits fight script text into a list of words in out_arr. Whitespace separates words, each
 * semicolon becomes the word "_end", text from // to the end of the line is dropped, and text
 * inside double or single quotes becomes one word without its quotes. lexing walks the string one
 * character at a time through a small state machine. Each branch sets add and pop, which decide
 * after the switch whether the character joins the current word and whether the word is emitted.
 * For example, dialog content "a b"; gives dialog, content, a b, _end.
 */
using UnityEngine;
using System.Collections.Generic;

public class FightLexer {
    //状态
    private const int START = 0;
    /// <summary>
    /// Entered on a semicolon; in this state the lexer reads the same semicolon again to emit
    /// "_end".
    /// </summary>
    private const int END_LINE = 4;
    private const int STRING = 1;
    private const int STRING_END = 11;
    private const int CHAR = 2;
    private const int CHAR_END = 21;
    private const int NORMAL = 3;

    /// <summary>
    /// Skips characters until a newline.
    /// </summary>
    private const int COMMENT = 5;

    //词堆
    public List<string> out_arr;

    //文字堆
    public string in_str;

    //临时数据
    private int str_point;
    private int str_length;

    //当前状态
    private int status;
    //载入
    public virtual void run(string _in_str)
    {

        // Each run starts a new word list and lexes the whole string in one call.
        out_arr = new List<string>();
        in_str = _in_str;

        str_length = in_str.Length;

        lexing();
    }

    private void lexing()
    {
        // str holds the word being built; add and pop are set by the branch taken for each
        // character and applied after the switch.
        string str = string.Empty;
        string now_str = string.Empty;
        bool add = true;
        bool pop = false;

        status = NORMAL;

        while (true)
        {
            //到头退2
            if (str_point >= str_length)
            {
                // Flushes the last word at the end of input, including quoted text whose closing
                // quote never came.
                if (str != string.Empty)
                {
                    out_arr.Add(str);
                }
                break;
            }

            //取得下一个字符
            now_str = get_next_char();

            switch (status)
            {
                //注释
                case COMMENT:
                    if (now_str == "\n")
                    {
                        // The newline ends the comment; nothing is pending, because the word
                        // before // was already emitted.
                        add = false;
                        pop = true;
                        status = NORMAL;
                    }
                    else
                    {
                        add = false;
                        pop = false;
                        status = COMMENT;
                    }
                    break;

                //判断是行最大结束
                case END_LINE:
                    add = false;
                    pop = true;
                    // Any pending word was emitted on the previous step, so str is replaced by the
                    // end marker and emitted now.
                    str = "_end";
                    status = NORMAL;
                    //保持POINT
                    break;
                //普通模式
                case NORMAL:
                    //判断是否为行间分割符
                    if (is_split_char(now_str))
                    {
                        add = false;
                        pop = true;
                        status = NORMAL;
                    }
                    //判断是否为行结束符
                    else if (is_end_char(now_str))
                    {
                        add = false;
                        pop = true;
                        // Steps back one so the increment at the loop's end leaves the pointer on
                        // the semicolon for the END_LINE pass; "run;" thus yields run, then _end.
                        str_point--;
                        status = END_LINE;
                    }
                    //判断是否为行尾注释符
                    else if (now_str == "/" && get_next_char(1) == "/")
                    {
                        // A // emits the current word and switches to comment mode.
                        add = false;
                        pop = true;
                        // Skips the second slash.
                        str_point += 1;
                        status = COMMENT;
                    }
                    //判断是不是双引号开始
                    else if (now_str == "\"")
                    {
                        // An opening quote does not emit the current word, so abc"def" becomes the
                        // single word abcdef.
                        add = false;
                        pop = false;
                        status = STRING;
                    }
                        //判断是不是单引号开始
                    else if (now_str == "'")
                    {
                        add = false;
                        pop = false;
                        status = CHAR;
                    }
                    else
                    {
                        add = true;
                        pop = false;
                        status = NORMAL;
                    }
                    break;

                //如果是双引号内
                case STRING:
                    //判断是不是转换双引号
                    if (now_str == "\\" && get_next_char(1) == "\"")
                    {
                        // An escaped quote keeps both the backslash and the quote in the word and
                        // does not end the string.
                        add = true;
                        pop = false;

                        //如果是双引左转换
                        str += "\\";
                        //跳过该符号
                        now_str = "\"";
                        // Skips past the quote so it is not read again.
                        str_point += 1;
                    }
                    //如果双引号结束
                    else if (now_str == "\"")
                    {
                        // The closing quote emits the word; an empty pair "" emits nothing,
                        // because only non-empty words are added.
                        add = false;
                        pop = true;
                        status = NORMAL;
                    }
                    else
                    {
                        add = true;
                        pop = false;
                    }
                    break;


                //如果是单引号内
                case CHAR:
                    //判断是不是转换单引号
                    if (now_str == "\\" && get_next_char(1) == "'")
                    {
                        // Single-quoted text follows the same rules, with \' as the escape.
                        add = true;
                        pop = false;

                        //如果是单引左转换
                        str += "\\";
                        //跳过该符号
                        now_str = "'";
                        str_point += 1;
                    }
                    //如果单引号结束
                    else if (now_str == "'")
                    {
                        add = false;
                        pop = true;
                        status = NORMAL;
                    }
                    else
                    {
                        add = true;
                        pop = false;
                    }
                    break;


            }

            if (add)
            {
                str += now_str;
            }

            if (pop && str != string.Empty)
            {
                out_arr.Add(str);
                str = string.Empty;
            }

            // Every pass advances one character; the escape and comment branches add one more to
            // skip the second character of a pair.
            str_point += 1;
        }
    }

    private string get_next_char()
    {
        return in_str[str_point].ToString();
    }

    private string get_next_char(int n)
    {
        return in_str[str_point + n].ToString();
    }


    private bool is_split_char(string _c)
    {
        // Space, tab, carriage return and newline separate words.
        if (_c == " " || _c == "\t" || _c == "\r" || _c == "\n")
        {
            return true;
        }
        return false;
    }

    private bool is_end_char(string _c)
    {
        if (_c == ";")
        {
            return true;
        }
        return false;
    }
}
