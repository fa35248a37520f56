/*
 * Runs a fight script from the word list built by FightLexer. Words are pushed one at a time onto
 * a string stack. When the pushed word is in CONTXT, create_sm builds the class named
 * FightParseState_ plus that word by reflection and runs it, and that state reads further words
 * and pops or pushes stack entries itself. The loop in next_code keeps going until the words run
 * out or a state calls no_next, and next resumes from the same lexerPoint. While IsSkipping is
 * set, words are discarded up to a skip_fight_end marker.
 */
using UnityEngine;
using System.Collections.Generic;
public class FightParse
{
    public MainCore _root;
    /// <summary>
    /// The battle model; each new state is also stored in its SM.
    /// </summary>
    public M_Battle _parent;
    public bool IsSkipping = false;
    /// <summary>
    /// Set in init to one less than CONTXT's length, so the final entry is never matched as a
    /// keyword.
    /// </summary>
    public int CONTXTlength = 0;
    /// <summary>
    /// Each word here that appears in the script selects the state class FightParseState_ plus the
    /// word, so _end maps to FightParseState__end.
    /// </summary>
    public string[] CONTXT = {
        "_end",
        "add",
        "set",
        "get",
        "delete",
        "delete_after",
        "animation",
        "moveto",
        "moveback",
        "wait",
        "fx",
        "map",
        "init",
        "camera",
        "show",
        "nextround",
		"dialog",
        "log",
        "jumpto",
        "music",
        "sound",
        "top_banner",
        "elite",
        "money_tree",
        "button",
        "power",
        "SelteNex End~~ ^_^"
    };

    public string classPre = "FightParseState_";
    /// <summary>
    /// Loop flag for next_code; a state clears it through no_next to pause the script, and next
    /// sets it again.
    /// </summary>
    public bool is_continue_next_code = true;
    //解释器
    public FightLexer lexer;
    //词表
    public List<string> lexerStack;
    //词表指针
    public int lexerPoint = 0;
    //词表长度
    public int lexerLength = 0;

    //运行堆栈
    public List<string> stack;

    //结束标志
    public bool is_finished = false;


    public FightParseStateBase SM;


    /// <summary>
    /// Entry point: the lexer must already have run, since its word list is taken as it is.
    /// </summary>
    public virtual void std_in(FightLexer _lexer)
    {
        init(_lexer);
        run();
    }

    /// <summary>
    /// Output hooks that do nothing here unless a subclass overrides them, so errors such as an
    /// empty stack pass silently.
    /// </summary>
    public virtual void std_out(string _v)
    {


    }
    public virtual void std_out_err(string _v)
    {

    }

    private void init(FightLexer _lexer)
    {
        CONTXTlength = CONTXT.Length - 1;
        lexer = _lexer;

        // Refers to the lexer's own list rather than a copy.
        lexerStack = lexer.out_arr;
        lexerPoint = 0;

        lexerLength = lexerStack.Count;

        stack = new List<string>();

        is_finished = false;
    }

    private void run()
    {
        next();
    }

    private void next_code()
    {
        while (is_continue_next_code)
        {
            if (IsSkipping)
            {
                // In skip mode, every word up to the marker is dropped without being pushed.
                if (lexerStack[lexerPoint] == "skip_fight_end")
                {
                    IsSkipping = false;

                    // After the marker the stack is cleared, and the following word is read in the
                    // same pass.
                    lexerPoint++;

                    stack = new List<string>();
                }
                else
                {
                    lexerPoint++;

                    continue;
                }
            }

            if (lexerPoint < lexerLength)
            {
                get_next_word(false);
            }
            else
            {
                // is_finished is set only when the words run out, not when a state pauses the
                // loop.
                is_finished = true;
                break;
            }
        }
    }

    public virtual void no_next()
    {
        is_continue_next_code = false;
    }

    public virtual void next()
    {
        is_continue_next_code = true;
        next_code();
    }








    //运行堆栈进栈
    public virtual void stack_push(string _v)
    {
        stack.Add(_v);
    }

    //从词表中取得下一个词
    public virtual void stack_push_next_lexer()
    {
        // At the end of the word list nothing is pushed, and an error is reported through
        // std_out_err.
        if (lexerPoint < lexerLength)
        {
            stack.Add(lexerStack[lexerPoint]);
            lexerPoint++;
        }
        else
        {
            std_out_err("词表空了！！");
        }
    }
    //运行堆栈出栈
    public virtual string stack_pop()
    {
        // Returns an empty string when the stack is empty.
        string r = string.Empty;
        if (stack.Count > 0)
        {
            r = stack[(stack.Count - 1)];
            stack.RemoveAt(stack.Count - 1);
        }
        else
        {
            std_out_err("运行堆栈空了！！");
        }
        return r;
    }
    //循环出栈多个
    public virtual string stack_pop_num(int _n)
    {
        // Returns the last entry removed: with stack a, b, c, popping 2 removes c and b and
        // returns b; a count of 0 returns an empty string.
        string r = string.Empty;
        for (int i = 0; i < _n; i++)
        {
            r = stack_pop();
        }
        return r;
    }

    //得到栈顶
    public virtual string get_stack_top()
    {
        string r = string.Empty;
        int t = stack.Count - 1;
        if (t >= 0)
        {
            r = stack[t];
        }
        else
        {
            std_out_err("运行堆栈空了！！");
        }
        return r;
    }

    //得到第几个栈
    public virtual string get_stack_num(int _n)
    {
        string r = string.Empty;
        // Counts from the top: 0 is the top entry, 1 the one below it.
        int t = stack.Count - 1 - _n;
        if (t >= 0)
        {
            r = stack[t];
        }
        else
        {
            std_out_err("运行堆栈下标超出了！！");
        }
        return r;
    }

    //出栈到空
    public virtual void stack_empty()
    {
        stack = new List<string>();
    }

    public virtual bool is_stack_empty()
    {
        if (stack.Count == 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Compares the top entry with CONTXT entries 0 up to CONTXTlength minus one.
    /// </summary>
    public virtual bool is_keyword_on_stack_top()
    {
        string sst = get_stack_top();
        for (int i = 0; i < CONTXTlength; i++)
        {
            if (sst == CONTXT[i])
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Pushes the next word without the keyword check, so a subcommand such as animation after
    /// camera does not start its own state.
    /// </summary>
    public virtual string get_next_word_cmd()
    {
        stack_push_next_lexer();
        return get_stack_top();
    }

    public virtual string get_next_word()
    {
        return get_next_word(true);
    }

    /// <summary>
    /// Pushes the next word and, if it is a keyword, runs its state before returning; the returned
    /// top may then differ from the word read, because that state may have popped and pushed.
    /// </summary>
    public virtual string get_next_word(bool needReturn)
    {
        stack_push_next_lexer();
        //判断是否为关键词
        if (is_keyword_on_stack_top())
        {
            create_sm(get_stack_top());
        }

        if (needReturn)
        {
            return get_stack_top();
        }
        return string.Empty;
    }


    /// <summary>
    /// States can nest: a state that reads a keyword through get_next_word runs the new state
    /// inside its own run, and SM then points to the newest one.
    /// </summary>
    public virtual void create_sm(string _SM)
    {
        if (SM != null)
        {
            SM = null;
        }
        // Type.GetType with a bare name looks in the calling assembly, so the state class must
        // live there; an unknown name only reports an error.
        System.Type type = System.Type.GetType(classPre + _SM);
        if (type != null)
        {
            SM = System.Activator.CreateInstance(type) as FightParseStateBase;
            // The battle also holds the current state, and the state gets this parser so it can
            // read words and use the stack.
            _parent.SM = SM;
            SM._parent = this;
            // create runs before run for every state.
            SM.create();
            SM.run();
        }
        else
        {
            std_out_err("_SM -> " + _SM + " 不存在！！");
        }
    }

}

/// <summary>
/// Base for all script states; each override works on _parent's stack and word list.
/// </summary>
public class FightParseStateBase
{
    public FightParse _parent;

    public FightParseStateBase()
    {

    }

    //转换状态
    public virtual void change(string _SM)
    {
        // Replaces the current state with the one named and runs it at once.
        _parent.create_sm(_SM);
    }

    public virtual void run()
    {

    }

    public virtual void create()
    {

    }



    /// <summary>
    /// Hooks with empty defaults; states override the ones they need.
    /// </summary>
    public virtual void on_wait_frame_end_callback()
    {

    }
    public virtual void on_wait_second_callback()
    {

    }
    public virtual void event_in(EventData _ED)
    {

    }
}
