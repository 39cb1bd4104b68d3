/*
 * Holds static string tables and one list of job names as plain data. Each table is an array of
 * two-element string arrays that pair a first string with a second one, and the second is
 * sometimes empty. Nothing here reads the tables, so how they are matched and in what order is
 * decided by the code that uses them.
 */
using System.Collections.Generic;

public class TextReplaceData
{
	/// <summary>
	/// Pairs of Chinese strings. Several longer strings come before shorter strings they contain,
	/// such as the military and soldier terms ahead of the single character entries, so any pass in
	/// array order handles the longer text first. Some second strings reappear later as first
	/// strings, and one first string appears twice with different second strings, so the result of
	/// a sequential pass depends on entry order. An entry with an empty second string pairs its
	/// text with nothing. An entry near the end pairs a single uppercase Latin letter with a
	/// Chinese word.
	/// </summary>
	public static string[][] ReplaceTexts = new string[][]
		{
			new string[]
			{
				"2.革命军外交需求和任务\\n3.探索新地点\\n4.完成特定主线支线任务",
				"2.探索新地点"
			},
			new string[]
			{
				"军用",
				""
			},
			new string[]
			{
				"革命",
				"抵抗"
			},
			new string[]
			{
				"政府军",
				"侵略军"
			},
			new string[]
			{
				"独裁",
				"侵略"
			},
			new string[]
			{
				"击杀",
				"击倒"
			},
			new string[]
			{
				"官员",
				"叛徒"
			},
			new string[]
			{
				"工兵",
				"维修者"
			},
			new string[]
			{
				"民兵",
				"民间战士"
			},
			new string[]
			{
				"特种兵",
				"精锐战士"
			},
			new string[]
			{
				"间谍",
				"潜入者"
			},
			new string[]
			{
				"重装步兵",
				"重装战士"
			},
			new string[]
			{
				"偷猎者",
				"猎人"
			},
			new string[]
			{
				"生化兵",
				"药剂师"
			},
			new string[]
			{
				"防暴部队",
				"防御者"
			},
			new string[]
			{
				"奴隶商人",
				"严酷监工"
			},
			new string[]
			{
				"奴隶",
				"苦工"
			},
			new string[]
			{
				"兵",
				"者"
			},
			new string[]
			{
				"军事",
				"侵略"
			},
			new string[]
			{
				"军",
				"者"
			},
			new string[]
			{
				"宗教",
				""
			},
			new string[]
			{
				"人民",
				"民众"
			},
			new string[]
			{
				"血腥",
				"鲜血"
			},
			new string[]
			{
				"政府",
				""
			},
			new string[]
			{
				"国家",
				""
			},
			new string[]
			{
				"杀人",
				"行凶"
			},
			new string[]
			{
				"在政治上",
				""
			},
			new string[]
			{
				"政治",
				""
			},
			new string[]
			{
				"游行",
				"反对"
			},
			new string[]
			{
				"示威",
				"反对"
			},
			new string[]
			{
				"恐怖分子",
				"暴乱份子"
			},
			new string[]
			{
				"恐怖份子",
				"暴乱份子"
			},
			new string[]
			{
				"内战",
				"战乱"
			},
			new string[]
			{
				"偷窃",
				"搜索"
			},
			new string[]
			{
				"战俘",
				"俘虏"
			},
			new string[]
			{
				"窥探",
				"侦查"
			},
			new string[]
			{
				"破坏",
				"撞击"
			},
			new string[]
			{
				"翻窗",
				"翻越"
			},
			new string[]
			{
				"撬锁",
				"维修"
			},
			new string[]
			{
				"盗贼",
				"拾荒者"
			},
			new string[]
			{
				"窃贼",
				"拾荒者"
			},
			new string[]
			{
				"屠夫",
				"肉贩"
			},
			new string[]
			{
				"偷袭",
				"突袭"
			},
			new string[]
			{
				"偷",
				"取"
			},
			new string[]
			{
				"逃亡",
				"逃难"
			},
			new string[]
			{
				"乞讨",
				"请求帮助"
			},
			new string[]
			{
				"叛军",
				"乱军"
			},
			new string[]
			{
				"中东地区",
				"斯卡利亚"
			},
			new string[]
			{
				"欧洲联合",
				"西方联邦"
			},
			new string[]
			{
				"欧洲",
				"西方"
			},
			new string[]
			{
				"美国",
				"霸主"
			},
			new string[]
			{
				"教育部",
				"部门"
			},
			new string[]
			{
				"赃物",
				"杂物"
			},
			new string[]
			{
				"恐怖袭击",
				"袭击"
			},
			new string[]
			{
				"恐怖组织",
				"组织"
			},
			new string[]
			{
				"教义",
				""
			},
			new string[]
			{
				"国家部长",
				""
			},
			new string[]
			{
				"民主",
				""
			},
			new string[]
			{
				"政客",
				"人"
			},
			new string[]
			{
				"真神",
				"老天"
			},
			new string[]
			{
				"杀戮",
				"疯狂"
			},
			new string[]
			{
				"鲜血",
				"烈焰"
			},
			new string[]
			{
				"自杀式袭击",
				"袭击"
			},
			new string[]
			{
				"异教徒",
				"无信者"
			},
			new string[]
			{
				"尸臭",
				"臭味"
			},
			new string[]
			{
				"猎杀",
				"挑战"
			},
			new string[]
			{
				"暴虐",
				"狂暴"
			},
			new string[]
			{
				"残忍",
				"狂野"
			},
			new string[]
			{
				"贪婪",
				"贪心"
			},
			new string[]
			{
				"割肉",
				"取肉"
			},
			new string[]
			{
				"击杀",
				"击败"
			},
			new string[]
			{
				"抢劫",
				"攻击"
			},
			new string[]
			{
				"勒索保护费",
				"收取税费"
			},
			new string[]
			{
				"必杀",
				"绝技"
			},
			new string[]
			{
				"赌博",
				"游戏"
			},
			new string[]
			{
				"V",
				"型号"
			},
			new string[]
			{
				"Dr.Chen",
				"一些文字"
			},
			new string[]
			{
				"冷血",
				""
			},
			new string[]
			{
				"嗜血",
				""
			},
			new string[]
			{
				"血",
				""
			},
			new string[]
			{
				"杀",
				""
			},
			new string[]
			{
				"生化",
				"毒素"
			},
			new string[]
			{
				"混蛋",
				"人"
			},
		};

	/// <summary>
	/// Maps Latin letter sequences to Chinese characters. Multi-letter fragments are listed first,
	/// then single uppercase letters and a few lowercase letters, so an in-order pass consumes
	/// whole fragments before their individual letters. Lowercase letters without an entry have no
	/// pair here, and a few fragments pair with an empty string.
	/// </summary>
	public static string[][] CheckWeaponReplaceText = new string[][]
	{
		new string[]
		{
			"iveseve",
			""
		},
		new string[]
		{
			"lock",
			"洛克"
		},
		new string[]
		{
			"agle",
			"格尔"
		},
		new string[]
		{
			"atch",
			""
		},
		new string[]
		{
			"hunder",
			"德尔"
		},
		new string[]
		{
			"eliska",
			"力斯卡"
		},
		new string[]
		{
			"uper",
			""
		},
		new string[]
		{
			"alil",
			"利尔"
		},
		new string[]
		{
			"avor",
			"弗尔"
		},
		new string[]
		{
			"aiga",
			"艾加"
		},
		new string[]
		{
			"land",
			"兰德"
		},
		new string[]
		{
			"egev",
			"戈弗"
		},
		new string[]
		{
			"lti",
			"特"
		},
		new string[]
		{
			"uto",
			"拓"
		},
		new string[]
		{
			"A",
			"艾"
		},
		new string[]
		{
			"a",
			"艾"
		},
		new string[]
		{
			"B",
			"比"
		},
		new string[]
		{
			"C",
			"西"
		},
		new string[]
		{
			"D",
			"第"
		},
		new string[]
		{
			"E",
			"伊"
		},
		new string[]
		{
			"F",
			"弗"
		},
		new string[]
		{
			"G",
			"基"
		},
		new string[]
		{
			"H",
			"区"
		},
		new string[]
		{
			"I",
			"艾"
		},
		new string[]
		{
			"i",
			"艾"
		},
		new string[]
		{
			"J",
			"杰"
		},
		new string[]
		{
			"K",
			"科"
		},
		new string[]
		{
			"k",
			"科"
		},
		new string[]
		{
			"L",
			"朗"
		},
		new string[]
		{
			"l",
			"朗"
		},
		new string[]
		{
			"M",
			"姆"
		},
		new string[]
		{
			"m",
			"姆"
		},
		new string[]
		{
			"N",
			"恩"
		},
		new string[]
		{
			"O",
			"欧"
		},
		new string[]
		{
			"P",
			"蓬"
		},
		new string[]
		{
			"Q",
			"昆"
		},
		new string[]
		{
			"R",
			"阿"
		},
		new string[]
		{
			"S",
			"斯"
		},
		new string[]
		{
			"T",
			"特"
		},
		new string[]
		{
			"U",
			"尤"
		},
		new string[]
		{
			"V",
			"威"
		},
		new string[]
		{
			"W",
			"德"
		},
		new string[]
		{
			"X",
			"科"
		},
		new string[]
		{
			"Y",
			"外"
		},
		new string[]
		{
			"Z",
			"支"
		},
		new string[]
		{
			"z",
			"支"
		}
	};

	/// <summary>
	/// A separate short table of three pairs, one of which uses a first string that also appears in
	/// ReplaceTexts.
	/// </summary>
	public static string[][] MustReplaceTexts = new string[][]
	{
		new string[]
		{
			"动词",
			""
		},
		new string[]
		{
			"欧洲",
			"西方"
		},
		new string[]
		{
			"二战",
			"大战"
		}
	};

	/// <summary>
	/// Order matters here: the first pair targets a bare double quote with an empty string, and the
	/// second turns a marker string into a double quote. Applied in sequence, stray quotes are
	/// removed first, and quotes produced from the marker then survive because the quote pair has
	/// already run.
	/// </summary>
	public static string[][] SpecialReplaceTexts = new string[][]
	{
		new string[]
		{
			"\"",
			""
		},
		new string[]
		{
			"#英文双引号#",
			"\""
		}
	};

	/// <summary>
	/// A List of job names that is searched linearly, with exact string comparison for lookups such
	/// as Contains.
	/// </summary>
	public static List<string> CheckHideJob = new List<string>
	{
		"杀人狂",
		"警察",
		"传教士",
		"教会牧师",
		"教会战士",
		"黑帮杀手",
		"暴动专家",
		"强盗",
		"急救兵",
		"外科医生",
		"部落祭司",
		"部落巫医",
		"部落勇士"
	};
}
