/*
 * Provides one shared list of placeholder names in English and Japanese; nothing here picks among
 * them, so any choice between them happens in calling code.
 */
using System.Collections.Generic;

public class WordDefaultNameManager
{
    /// <summary>
    /// Some entries appear twice, and the field is a public static List, so other code can change
    /// it.
    /// </summary>
    public static List<string> word_nullname = new List<string>
    {
        "no name",
        "no name",
        "詠み人知らず",
        "名無しさん",
        "独身女性",
        "独身女性",
        "独身男性",
        "独身男性",
        "匿名希望",
        "箱入り娘",
        "お嬢様",
        "妻子持ち",
        "人見知り",
        "頑固者",
        "社会人",
        "常識人",
        "素人さん",
        "一般庶民",
        "プレイヤーA",
        "一般人",
        "凡人",
        "只者",
        "地球人",
        "赤の他人",
        "名もなき人",
        "一般市民",
        "とあるゲーマー",
        "家事手伝い",
        "自宅警備員",
        "実況プレイヤー",
        "ネット配信者",
        "32歳主婦",
        "28歳会社員",
        "23歳男性",
        "18歳女性",
        "20歳学生",
    };
}
