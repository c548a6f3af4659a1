/*
 * Loads one language's letter sprites, sound clips and task data from Resources and hands them to
 * the game components, choosing by game type what to fill: 1 fills mc_learnWord, 2 fills mc_para
 * and 0 fills mc_puzzle. Every mode refills mc_Transcriptiom's letter codes and sounds and adds
 * clips to mc_sound. RUS has its own letter sprites; every other language uses the ENG ones. In
 * modes 1 and 2 the letter sprites are renamed to a number that starts with the language's
 * md_langWord prefix. In mode 0 each task picture is paired with a task clip and renamed by
 * f_convertName to the letter positions of its word.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class C_LoadDataLearnWord : MonoBehaviour {

    /// <summary>
    /// Base letter sprites: the ENG set for every language but RUS, which loads its own.
    /// </summary>
    private Sprite[] m_langWordSprite;
    /// <summary>
    /// Loaded only for GER, SWED and ISP.
    /// </summary>
    private Sprite[] m_langWordSpriteSecondary;
    private Sprite[] m_TaskSpritePuzzle;
    private AudioClip[] m_AudioClip;
    private AudioClip[] m_AudioClipCompliments;
    private AudioClip[] m_AudioClipLetter;
    private string[] m_TaskName;
    private TextAsset m_TaskData;
    public C_LearnWord mc_learnWord;
    public C_Puzzle mc_puzzle;
    public c_wordTranscription mc_Transcriptiom;
    public C_ParaLatter mc_para;
    public C_Sound mc_sound;

    string[] stringSeparators = new string[] { "\n" };
    public List<string> ml_RusName = new List<string>();
    public List<int> ml_langIndex = new List<int>();
   private string[] Unnecessary;
   private TextAsset m_Unnecessary;
   /// <summary>
   /// Numbers of task pictures to leave out of the puzzle, read from UnTask; empty when that asset
   /// is absent.
   /// </summary>
   List<int> ml_Unnecessary=new List<int>();

   /// <summary>
   /// Maps a language's enum value to the number put in front of its letter sprite names.
   /// </summary>
   Dictionary<C_EnumsLang.LangFlag,int> md_langWord=new Dictionary<C_EnumsLang.LangFlag,int>();

    /// <summary>
    /// gameType picks the receiving component: 0 the puzzle, 1 mc_learnWord, 2 mc_para. The
    /// StartTask clips are shared out by index, 0 and 4 to mc_learnWord, 1 to mc_para, 2 and 3 to
    /// the puzzle, so mode 1 needs at least five clips in that folder.
    /// </summary>
    public void f_loadSpriteLang(C_EnumsLang.LangFlag lang,int _gameType)
    {
        // f_setDictWord adds every key with Dictionary.Add, which throws on a key already present,
        // so with a non-empty ml_langIndex this method can run only once per component.
        f_setDictWord();
        if (lang != C_EnumsLang.LangFlag.RUS)
        {
            m_langWordSprite = Resources.LoadAll<Sprite>("words/ENG");
            if (lang == C_EnumsLang.LangFlag.GER)
            {
                m_langWordSpriteSecondary = Resources.LoadAll<Sprite>("words/GER");
            }
            else if (lang == C_EnumsLang.LangFlag.SWED)
            {
                m_langWordSpriteSecondary = Resources.LoadAll<Sprite>("words/SWED");
            }
            else if (lang == C_EnumsLang.LangFlag.ISP)
            {
                m_langWordSpriteSecondary = Resources.LoadAll<Sprite>("words/ISP");
            }
        }
        else if (lang == C_EnumsLang.LangFlag.RUS)
        {
            m_langWordSprite = Resources.LoadAll<Sprite>("words/" + lang.ToString());
        }
        if (_gameType==1)
        {
            AudioClip[] _aStartTask = Resources.LoadAll<AudioClip>("sound/" + lang.ToString() + "/StartTask");
            mc_learnWord.m_StartTask = _aStartTask[0];
            mc_learnWord.m_GameTask = _aStartTask[4];
            AudioClip[] _aCompl = Resources.LoadAll<AudioClip>("sound/" + lang.ToString() + "/UNCOMPL");
            for (int i = 0; i < _aCompl.Length; i++)
            {
                mc_sound.ml_UnCompl.Add(_aCompl[i]);
            }
        }
        else if (_gameType == 2)
        {
            AudioClip[] _aStartTask = Resources.LoadAll<AudioClip>("sound/" + lang.ToString() + "/StartTask");
            mc_para.m_startTaskSound = _aStartTask[1];
            m_AudioClipCompliments = Resources.LoadAll<AudioClip>("sound/" + lang.ToString() + "/COMPL");
            for (int i = 0; i < m_AudioClipCompliments.Length; i++)
            {
                mc_sound.ml_compliments.Add(m_AudioClipCompliments[i]);
            }
            AudioClip[] _aCompl = Resources.LoadAll<AudioClip>("sound/" + lang.ToString() + "/UNCOMPL");
            for (int i = 0; i < _aCompl.Length; i++)
            {
                mc_sound.ml_UnCompl.Add(_aCompl[i]);
            }
            
         }else if (_gameType==0)
         {
             AudioClip[] _aStartTask = Resources.LoadAll<AudioClip>("sound/" + lang.ToString() + "/StartTask");
             mc_puzzle.m_startTaskSound = _aStartTask[2];
             mc_puzzle.m_YouCollect = _aStartTask[3];
         }
        // Modes 1 and 2 clear the receiving letter lists first, so each call replaces the letters
        // rather than adding to them.
        if (_gameType==1 || _gameType==2)
         {
             m_AudioClip = Resources.LoadAll<AudioClip>("sound/" + lang.ToString() + "/Letter");
             if (_gameType == 1)
             {
                 mc_learnWord.ml_WordSprite.Clear();
             }
             else if (_gameType == 2)
             {
                 mc_para.ml_LatterSprite.Clear();
             }
             
             mc_Transcriptiom.ml_transcriptionSound.Clear();
             mc_Transcriptiom.ml_letter.Clear();
            
             for (int i = 0; i < m_langWordSprite.Length; i++)
             {
                // The prefix is written in front of the old name as text: with prefix 3 and a
                // sprite named "12" the new name is "312", stored in ml_letter as 312. The
                // prefixed name must read as an integer, or int.Parse throws.
                m_langWordSprite[i].name = md_langWord[lang]+m_langWordSprite[i].name;
                mc_Transcriptiom.ml_letter.Add(int.Parse(m_langWordSprite[i].name));
                if (_gameType == 1)
                {
                    mc_learnWord.ml_WordSprite.Add(m_langWordSprite[i]);
                }else if (_gameType==2)
                {
                    mc_para.ml_LatterSprite.Add(m_langWordSprite[i]);
                }
             }
             // The secondary sprites (GER, SWED, ISP) follow the base letters.
             if (lang == C_EnumsLang.LangFlag.GER || lang == C_EnumsLang.LangFlag.SWED || lang == C_EnumsLang.LangFlag.ISP || lang == C_EnumsLang.LangFlag.PORTO)
             {
                 if (m_langWordSpriteSecondary != null && m_langWordSpriteSecondary.Length > 0)
                 {
                     for (int i = 0; i < m_langWordSpriteSecondary.Length; i++)
                     {
                         m_langWordSpriteSecondary[i].name = md_langWord[lang]+m_langWordSpriteSecondary[i].name;
                         mc_Transcriptiom.ml_letter.Add(int.Parse(m_langWordSpriteSecondary[i].name));

                         if (_gameType == 1)
                         {
                             mc_learnWord.ml_WordSprite.Add(m_langWordSpriteSecondary[i]);
                         }
                         else if (_gameType == 2)
                         {
                             mc_para.ml_LatterSprite.Add(m_langWordSpriteSecondary[i]);
                         }
                     }
                 }
             }
             // ml_letter ends with -1 after all the letter codes, while every Letter clip is
             // copied; mode 0 adds no -1 and copies all clips but the last.
             mc_Transcriptiom.ml_letter.Add(-1);
             for (int i = 0; i < m_AudioClip.Length; i++)
             {
                 mc_Transcriptiom.ml_transcriptionSound.Add(m_AudioClip[i]);
             }
         }else if (_gameType==0)
         {
             mc_puzzle.ml_TaskSprte.Clear();
             mc_puzzle.ml_TaskSound.Clear();
             mc_sound.ml_compliments.Clear();
             mc_Transcriptiom.ml_letter.Clear();
             mc_Transcriptiom.ml_transcriptionSound.Clear();
             if (lang!=C_EnumsLang.LangFlag.RUS)
             {
                f_UnnecessaryLoad(lang);
                // Splitting on "\n" gives one entry per line, so line n of Task names the n-th
                // kept task picture.
                m_TaskData = Resources.Load("words/" + lang.ToString() + "Task/Task", typeof(TextAsset)) as TextAsset;
                m_TaskName = (m_TaskData.text).Split(stringSeparators, StringSplitOptions.None);
             }
             m_TaskSpritePuzzle = Resources.LoadAll<Sprite>("words/TaskImage");
             m_AudioClip = Resources.LoadAll<AudioClip>("sound/" + lang.ToString() + "/Task");
             // The sorter reads m_AudioClip while it still holds the Task clips; it is replaced by
             // the Letter clips further down, so this call must stay before that.
             f_TaskSpriteSorter(lang);
             m_AudioClipCompliments = Resources.LoadAll<AudioClip>("sound/" + lang.ToString() + "/COMPL");
             for (int i = 0; i < m_AudioClipCompliments.Length; i++)
             {
                 mc_sound.ml_compliments.Add(m_AudioClipCompliments[i]);
             }
             // Letter sprites go in as base then secondary, the same order as the codes added to
             // ml_letter below.
             mc_puzzle.ml_letterSprite.Clear();
             for (int i = 0; i < m_langWordSprite.Length; i++)
             {
                 mc_puzzle.ml_letterSprite.Add(m_langWordSprite[i]);
             }
             if (lang == C_EnumsLang.LangFlag.GER || lang == C_EnumsLang.LangFlag.SWED || lang == C_EnumsLang.LangFlag.ISP || lang == C_EnumsLang.LangFlag.PORTO)
             {
                 if (m_langWordSpriteSecondary != null && m_langWordSpriteSecondary.Length>0)
                 {
                     for (int i = 0; i < m_langWordSpriteSecondary.Length; i++)
                     {
                         mc_puzzle.ml_letterSprite.Add(m_langWordSpriteSecondary[i]);
                     }
                 }
             }
             // Mode 0 parses the names as they are, without the md_langWord prefix added in modes
             // 1 and 2.
             for (int i = 0; i < m_langWordSprite.Length; i++)
             {
                mc_Transcriptiom.ml_letter.Add(int.Parse(m_langWordSprite[i].name));
             }

             if (lang == C_EnumsLang.LangFlag.GER || lang == C_EnumsLang.LangFlag.SWED || lang == C_EnumsLang.LangFlag.ISP || lang == C_EnumsLang.LangFlag.PORTO)
             {
                 if (m_langWordSpriteSecondary != null && m_langWordSpriteSecondary.Length > 0)
                 {
                     for (int i = 0; i < m_langWordSpriteSecondary.Length; i++)
                     {
                         mc_Transcriptiom.ml_letter.Add(int.Parse(m_langWordSpriteSecondary[i].name));
                     }
                 }
             }

             m_AudioClipLetter = m_AudioClip = Resources.LoadAll<AudioClip>("sound/" + lang.ToString() + "/Letter");
             for (int i = 0; i < m_AudioClipLetter.Length - 1; i++)
             {
                 mc_Transcriptiom.ml_transcriptionSound.Add(m_AudioClipLetter[i]);
             }
             
         }
    }
    /// <summary>
    /// Entry i of ml_langIndex becomes the prefix of the language whose enum value is i;
    /// md_langWord[lang] later throws KeyNotFoundException for a language with no entry.
    /// </summary>
    public void f_setDictWord()
    {
        for (int i=0;i<ml_langIndex.Count;i++)
        {
            md_langWord.Add((C_EnumsLang.LangFlag)i,ml_langIndex[i]);
        }
    }

    /// <summary>
    /// Turns a word into its letters' alphabet positions joined by dots: a to z give 0 to 25 and а
    /// to я give 0 to 31, plus å 26, ä 27, ö 28 in SWED, ё 32 in RUS and ñ 26 in ISP. For example
    /// "cab" gives "2.0.1" and Swedish "då" gives "3.26". Other languages, GER included, map only a
    /// to z.
    /// </summary>
    string f_convertName(string _str,C_EnumsLang.LangFlag _lang)
    {
        char _refAlfabet='a';
        char _refRus = 'а';
        string _strResult = string.Empty;
        char _temp;
        int _tempInt;
        // Widths of the two ranges: 'a' is 97 and 'z' 122, giving 25; 'а' is 1072 and 'я' 1103,
        // giving 31.
        int _nameAlfabet = Mathf.Abs(_refAlfabet - 122);
        int _nameRus=Mathf.Abs(_refRus - 1103);
        for (int i=0;i<_str.Length;i++)
        {
            _temp=_str[i];
            if(_lang==C_EnumsLang.LangFlag.SWED)
            {
                if (_temp=='å')
                {
                    print("å"+_temp);
                    _tempInt = 26;
                    _strResult = _strResult + _tempInt.ToString() + ".";
                }
                if (_temp == 'ä')
                {
                    _tempInt = 27;
                    _strResult = _strResult + _tempInt.ToString() + ".";
                }
                if (_temp == 'ö')
                {
                    _tempInt = 28;
                    _strResult = _strResult + _tempInt.ToString() + ".";
                }
            }else if(_lang==C_EnumsLang.LangFlag.RUS)
            {
                if (_temp=='ё')
                {
                    _tempInt = 32;
                    _strResult = _strResult + _tempInt.ToString() + ".";
                }
            }
            else if (_lang==C_EnumsLang.LangFlag.ISP)
            {
                if (_temp=='ñ')
                {
                    _tempInt = 26;
                    _strResult = _strResult + _tempInt.ToString() + ".";
                }
            }
            if (_lang==C_EnumsLang.LangFlag.RUS)
            { 
                // Characters outside the range, such as capitals, spaces or the line ending left
                // over from the split, add nothing. The special letters above also fall outside it,
                // so they are not counted twice.
                if (_temp - _refRus >= 0 && _temp - _refRus <= _nameRus)
                {
                    _tempInt = Mathf.Abs(_refRus - _temp);
                    _strResult = _strResult + _tempInt.ToString() + ".";
                }
            }
            else
            {
                if (_temp - _refAlfabet >= 0 && _temp - _refAlfabet <= _nameAlfabet)
                {
                    _tempInt = Mathf.Abs(_refAlfabet - _temp);
                    _strResult = _strResult + _tempInt.ToString() + ".";
                }
            }
        }
        // Drops the dot after the last number; a word with no mapped letter leaves the string
        // empty, and Substring with length -1 then throws.
        _strResult = _strResult.Substring(0, _strResult.Length - 1);
        return _strResult;
    }

    /// <summary>
    /// For languages other than RUS, a picture whose numeric name is in ml_Unnecessary is left out
    /// and keeps its name. Kept pictures take task names and clips through their own counter: with
    /// pictures 0, 1, 2, 3 and 1 left out, picture 2 gets line and clip 1 and picture 3 gets line
    /// and clip 2. For RUS, picture i takes ml_RusName[i] and clip i.
    /// </summary>
    void f_TaskSpriteSorter(C_EnumsLang.LangFlag lang)
    {
        int _tempSound=0;
        for(int i=0;i<m_TaskSpritePuzzle.Length;i++)
        {
            if (ml_Unnecessary!=null && lang!=C_EnumsLang.LangFlag.RUS)
            {
                    if (!ml_Unnecessary.Contains(int.Parse(m_TaskSpritePuzzle[i].name)))
                    {
                        mc_puzzle.ml_TaskSound.Add(m_AudioClip[_tempSound]);
                        m_TaskSpritePuzzle[i].name = f_convertName(m_TaskName[_tempSound], lang);
                        mc_puzzle.ml_TaskSprte.Add(m_TaskSpritePuzzle[i]);
                        _tempSound += 1;
                    }
            }
            else
            {
                if (lang!=C_EnumsLang.LangFlag.RUS)
                {
                    m_TaskSpritePuzzle[i].name = f_convertName(m_TaskName[i], lang);
                }else if (lang==C_EnumsLang.LangFlag.RUS)
                {
                    m_TaskSpritePuzzle[i].name=f_convertName(ml_RusName[i],lang);
                }
                mc_puzzle.ml_TaskSound.Add(m_AudioClip[i]);
                mc_puzzle.ml_TaskSprte.Add(m_TaskSpritePuzzle[i]);
            }
        }
    }
    /// <summary>
    /// A missing UnTask asset leaves the list as it is; otherwise each line, the last included,
    /// must parse as an integer.
    /// </summary>
    void f_UnnecessaryLoad(C_EnumsLang.LangFlag _lang)
    {
        m_Unnecessary = Resources.Load("words/" + _lang.ToString() + "Task/UnTask", typeof(TextAsset)) as TextAsset;
        if (m_Unnecessary != null)
        {
            Unnecessary = (m_Unnecessary.text).Split(stringSeparators, StringSplitOptions.None);
            for (int i = 0; i < Unnecessary.Length; i++)
            {
                ml_Unnecessary.Add(int.Parse(Unnecessary[i]));
            }
        }
    }
}
