/*
 * Holds the game's shared tuning numbers, display strings, label color tags and colors as public
 * static fields of one class, which other code reads directly through the class name, plus three
 * small methods. Many arrays line up by index, such as names paired with descriptions, marks or
 * color tags, so their lengths and order must stay matched when editing. None of the fields is
 * readonly, so any caller can reassign one at runtime and every other reader sees the change.
 * SetResolution and SetFullScreen push display settings to the engine and store them in
 * PlayerPrefs, and GetMiddleSpace picks a label separator from the stored language.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class GlobalData
{
//游戏常量
    //链接
        public static string SteamShopUrl = "https://store.steampowered.com/app/1220010";
        /// <summary>
        /// Integer limit kept next to DemoTimeLimit; how either is checked is left to callers.
        /// </summary>
        public static int DemoSceneLimit = 10;
        /// <summary>
        /// Timestamp kept as text in year-month-day hour:minute:second layout; nothing here parses
        /// it, so a caller must parse it with a matching format.
        /// </summary>
        public static string DemoTimeLimit = "2021-02-01 00:00:00";
    //标题
        
    //设置
        public static List<string> ResulotionChoice = new List<string>
        {
            "1280x720",
            "1366x768",
            "1600x900",
            "1920x1080",
            "2560x1440",
            "3840x2160"
        };
    //成就
        public static int AchLegacyPointReward = 5;
    //角色升级
        //角色等级
        public static int MaxLv = 30;
        /// <summary>
        /// Building and tactic levels share a cap of 5, far below the character cap of 30 above.
        /// </summary>
        public static int MaxBuildingLv = 5;
        public static int MaxTacticLv = 5;
        //战术
        public static int BaseMaxHp = 60;
        public static int BaseHpPerLv = 3;
    //剧情
        //游戏内动画
        public static float DoingStuffTotalTime = 2.25f;
        /// <summary>
        /// Half a second shorter than DoingStuffTotalTime: 1.75 against 2.25.
        /// </summary>
        public static float DoingStuffBounceTime = 1.75f;
        /// <summary>
        /// Components are byte values divided by 255: 0.9490196 is 242/255 and 0.015686275 is
        /// 4/255, with alpha 1 given explicitly.
        /// </summary>
        public static Color redSelectedColor = new Color(0.9490196f,0.015686275f,0.015686275f, 1);
        /// <summary>
        /// Green counterpart of the selection color: 0.30588236 is 78/255, with full green and zero
        /// blue.
        /// </summary>
        public static Color greenSelectedColor = new Color(0.30588236f,1,0, 1);
        //游戏内背景
        public static string[] BackgroundSpriteType = {"near","middle","far"};
        /// <summary>
        /// Three labels, so a difficulty index from 0 to 2 selects one; any other index throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static string[] GameDifficultyText = { "普通难度", "噩梦难度", "地狱难度" };
        public static float AreaNpcRate = 0.25f;
        /// <summary>
        /// Same 0.25 as AreaNpcRate; rates in this class are kept as fractions between 0 and 1
        /// rather than percentages.
        /// </summary>
        public static float BaseRoomDoorTrapRate = 0.25f;
        public static float DoorYPos = -1;
        //职业技能
        public static int[] UnlockSkillLv = {0, 5, 10};
        //旅行
        //速度 = 基础速度 * 等级换算速度 * 旅途耗时 / 旅途长度 * (移速+1)
        public static float BaseTravelSpeed = 35;
        /// <summary>
        /// Three entries rising by 1.0 each, from 5.5 to 7.5; which entry applies is chosen by
        /// callers.
        /// </summary>
        public static float[] BaseTravelTimeScale = { 5.5f, 6.5f, 7.5f };
        public static float PassedExtraTravelSpeedRate = 1.5f;
        /// <summary>
        /// As fractions, 0.17 here and 0.08 below stand for 17% and 8%.
        /// </summary>
        public static float indoorEventRate = 0.17f;
        public static float randomSpeAndBranchEventRate = 0.08f;
    
    //战斗
        //增加参数
        public static float HeroDieInFightChangeWound = 40;
        public static float damageToWoundRate = 0.5f;
        /// <summary>
        /// Half of WoundDecreaseStrengthRate below: 0.025 against 0.05.
        /// </summary>
        public static float WoundDecreaseMaxhpRate = 0.025f;
        public static float WoundDecreaseStrengthRate = 0.05f;
        //计算系数
        public static float ArmorX = 0.045F;
        public static float FullAttackPower = 3.5f;
        //角色控制系统界面
            public static string[] AttriName = { "力量", "敏捷", "智力","体质","意志" };
            /// <summary>
            /// Index i lines up with AttriName, LabelAttriColor and AttriColor, so all four arrays
            /// must keep five entries in the same order. Each tag's hex matches its Color bytes,
            /// e.g. FF776F is 255, 119, 111 and A6D48D is 166, 212, 141.
            /// </summary>
            public static string[] AttriShortName = { "力", "敏", "智","体","意" };

            /// <summary>
            /// Six styles, index-aligned with AutoStyleDescribe; both are Lists, so an Add or
            /// Remove on one alone would break the pairing.
            /// </summary>
            public static List<string> AutoStyleName = new List<string>
            {
                "全手动",
                "自动技能",
                "自动必杀",
                "全自动",
                "防御",
                "尝试俘虏"
            };
            /// <summary>
            /// The first four styles have empty descriptions. The last two switch between green and
            /// red text with bracketed hex tags, and "\n" here is a real newline escape, unlike the
            /// doubled backslash used in AncientTombDescribe.
            /// </summary>
            public static List<string> AutoStyleDescribe = new List<string>
            {
                string.Empty,
                string.Empty,
                string.Empty,
                string.Empty,
                "[00FF00]护甲+25%\n闪避+25%\n[FF0000]无法攻击和使用技能",
                "[FF0000]护甲-75%\n闪避-75%\n无法使用技能\n[00FF00]缓慢增加俘虏概率"
            };
        
        /// <summary>
        /// Four vehicle-fight styles, a separate set from the six in AutoStyleName.
        /// </summary>
        public static string[] CarFightAutoStyleName = { "全手动", "自动攻击","自动移动", "全自动"};

    //颜色
        public static string[] LabelAttriColor = { "[FF776F]", "[A6D48D]", "[76C3F7]","[F4D259]","[BA90F7]" };
        //文字预览背景色
        public static Color[] AttriColor = new Color[] { new Color(255/255.0f, 119/255.0f, 111/255.0f,1), new Color(166/255.0f, 212/255.0f, 141/255.0f,1), new Color(118 / 255.0f, 195 / 255.0f, 247 / 255.0f, 1), new Color(244 / 255.0f, 210 / 255.0f, 89 / 255.0f, 1), new Color(186 / 255.0f, 144 / 255.0f, 247 / 255.0f, 1) };
        /// <summary>
        /// A single channel value equal to 75/255.
        /// </summary>
        public static float MostBlackDayNightColor = 0.29411766f;
        //增益减益物品颜色,法师重生文字颜色
        public static string LabelPositiveColor = "[00FF00]";
        /// <summary>
        /// Hex 96 is 150, so this tag is the same dark green as AttriPositiveColor's 150/255.
        /// </summary>
        public static string LabelDarkPositiveColor = "[009600]";
        /// <summary>
        /// The three-argument Color constructor sets alpha to 1. Red is 0.01 rather than 0, so this
        /// is not exactly the 00FF00 of LabelPositiveColor.
        /// </summary>
        public static Color PositiveColor = new Color(0.01f, 1, 0);
        public static string LabelNegativeColor = "[FF0000]";
        /// <summary>
        /// Hex 96 is 150, matching the 150/255 red of AttriNegativeColor.
        /// </summary>
        public static string LabelDarkNegativeColor = "[960000]";
        /// <summary>
        /// Pure red with alpha 1, the same as the FF0000 tag above.
        /// </summary>
        public static Color NegativeColor = new Color(1, 0, 0);

        public static Color AttriPositiveColor = new Color(0,150/ 255.0f, 0);
        /// <summary>
        /// Dark red of 150/255, the counterpart of AttriPositiveColor.
        /// </summary>
        public static Color AttriNegativeColor = new Color(150/ 255.0f, 0, 0);
    //载具
        //载具格斗颜色
        public static Color CarFightPositiveColor = new Color(61 / 255.0f, 192 / 255.0f, 84 / 255.0f);
        /// <summary>
        /// Same bytes, 236, 42, 42, as CarFightStrengthBarStopColor, so the stopped bar and
        /// negative vehicle-fight text render identically.
        /// </summary>
        public static Color CarFightNegativeColor = new Color(236 / 255.0f, 42 / 255.0f, 42 / 255.0f);
        /// <summary>
        /// Orange from bytes 236, 159, 21.
        /// </summary>
        public static Color CarFightStrengthBarNormalColor = new Color(236 / 255.0f, 159 / 255.0f, 21 / 255.0f);
        public static Color CarFightStrengthBarStopColor = new Color(236 / 255.0f, 42 / 255.0f, 42 / 255.0f);
        //任务
        public static Color[] MissionColor = new Color[]{ new Color(173 / 255.0f, 74 / 255.0f, 64 / 255.0f), new Color(141 / 255.0f, 177 / 255.0f, 89 / 255.0f), new Color(107 / 255.0f, 168 / 255.0f, 193 / 255.0f) };
        /// <summary>
        /// Pass and fail tints are given directly as 0–1 floats rather than byte fractions; alpha
        /// defaults to 1.
        /// </summary>
        public static Color PassedColor = new Color(0.41f, 0.56f, 0.31f);
        public static Color UnpassedColor = new Color(0.5f, 0.2f, 0.2f);
    
        public static float damageTextStayTime = 0.6f;
        public static float damageUIOffset = 0.56f;
        /// <summary>
        /// A fraction of 0.15; WrongAtkRangeAccMulti below is a factor of 0.75.
        /// </summary>
        public static float WrongTargetRate = 0.15f;
        public static float WrongAtkRangeAccMulti = 0.75f;
        public static float SupplyPerSkillLevel = 5;


    //野外探索
        public static string[] ResourceTypeName = new string[14] { "金钱", "补给", "石油", "材料", "药品", "武器", "防具", "饰品" ,"装备" ,"石块" ,"木材" ,"金属" ,"电子元件", "随机奖励" };
        /// <summary>
        /// The four materials repeat entries 9 to 12 of ResourceTypeName in the same order, so
        /// material index m matches resource index m + 9, e.g. material 0 is resource 9. Both
        /// arrays declare their size, and C# requires the initializer count to match it exactly.
        /// </summary>
        public static string[] MaterialTypeName = new string[4] { "石块", "木材", "金属", "电子元件" };
        /// <summary>
        /// Size fixed at 10; entry 0 stands for no special reward, so the real reward types run
        /// from 1 to 9.
        /// </summary>
        public static string[] SimpleMissionSpeRewardTypeName = new string[10] { "无", "每日金钱", "每日补给", "每日石油", "好感度", "新队员" ,"革命士气" ,"车辆蓝图" ,"菜谱" ,"临时伤势抗性" };
        public static float AreaTypeResourceEarnRateMulti = 1.5f;
        public static float BaseScanDistance = 200;
        public static float BaseSpyRate = 0.5f;

    //角色技能
    //战役
    //酒馆
    public static float FavorExpBase = 50;
    public static float FavorExpPerLv = 50;
    //商店
    public static float SellPriceRate = 0.25f;

    //村庄
    //每日剧情
        
    //剧情
        public static float MissionDistance = 300;
        /// <summary>
        /// Six reward-size labels ordered from smallest to largest, indexes 0 to 5.
        /// </summary>
        public static string[] MissionRewardLvName = new string[] { "微","少","中","多","很多","极多" };
        public static string[] MissionTypeName = new string[] { "主要","次要","外交" };
        //营地
            public static float hideNPCAlpha = 0.2f;
            /// <summary>
            /// Four rank labels, already wrapped in square brackets for display.
            /// </summary>
            public static string[] BossLvName = new string[] { "[普通]", "[精英]", "[头领]", "[统帅]" };
            /// <summary>
            /// Four starting jobs; as a List, any caller can change it at runtime.
            /// </summary>
            public static List<string> StartFreeJobs = new List<string>{"突击兵","狙击手","急救兵","侦察兵"};
            public static List<string> HarithPossibleJobs = new List<string>{"部落勇士","部落巫医","部落祭司","强盗"};
        //每个区域名称
            public static List<string> areaTypeName = new List<string>
            {
                "沙漠",
                "森林",
                "沼泽",
                "平原",
                "山地",
                "河谷"
            };
        //每日活动时间消耗
            public static float AverageNewspaperHours = 150;
            /// <summary>
            /// Slightly below AverageNewspaperHours: 135 against 150.
            /// </summary>
            public static float AverageMiddleRoadEventHours = 135;

        public static float GambleCost = 40;
        //装备显示
        public static float EquipIconStrength = 4;
        //格斗动画名称
        public static List<string> skillAnimName = new List<string>
        {
            "技能射击",
            "战吼",
            "投掷",
            "举枪瞄准",
            "防御",
            "冲撞",
            "祈祷",
            "医疗",
            "火焰喷射",
            "怒吼爆气",
            "凶残撕咬",
            "剧毒螯刺",
            "毒素喷雾",

            "致命潜袭",
            "全军突击",
            "火力覆盖",
            "至高意志",

            "蛊惑言语"
        };
        /// <summary>
        /// Eight display labels, index-aligned with the eight slot names in HeroFaceSkeletonName.
        /// </summary>
        public static string[] FaceTypeName = new string[] { "脸", "鼻" ,"眼","眉","嘴","胡","配","发"};
        /// <summary>
        /// These strings must match the face asset's slot names exactly, including the space in
        /// "6-0 face", for a lookup by name to find the slot.
        /// </summary>
        public static string[] HeroFaceSkeletonName = new string[] { "6-0 face", "nose", "eye","eyebrow","mouth","beard","peijian","hair"};
        /// <summary>
        /// Single-character weapon labels, index-aligned with the seven full names in
        /// WeaponTypeName.
        /// </summary>
        public static string[] WeaponShortName = new string[] { "近", "手", "冲","突","霰","狙","机" };
        public static string[] WeaponTypeName = new string[] { "近战", "手枪", "冲锋枪", "突击步枪", "霰弹枪", "狙击步枪", "机枪"};
        public static string[] DecorationTypeName = new string[] { "挂坠", "手表", "水壶", "书籍","猫眼石","蓝宝石","大型钻石","红宝石","短刀"};
        /// <summary>
        /// Thirteen lines for callers to pick from.
        /// </summary>
        public static string[] PlayerStandupText = new string[] 
        { 
        "我觉得我还能再抢救一下",
        "这儿可能需要医疗援助",
        "在地狱门口走了一遭",
        "好疼！",
        "现在撤退还来得及",
        "伤口正隐隐作痛",
        "必须休整一下状态才能继续前进",
        "急需药物治疗",
        "已经到极限了",
        "浑身都是伤口",
        "下次战斗我得到后排去",
        "希望不会有下次了",
        "和死神擦肩而过"
        };
        //战斗语录
        public static string[] StartFightTalk = new string[]
        { 
        "敌军接近中",
        "子弹上膛",
        "准备作战",
        "遭遇敌军！",
        "做好射击准备",
        "敌方已进入射程",
        "随时待命",
        "你们找错对手了",
        "你们会后悔的",
        "进入战斗队形",
        "保持队型",
        "注意后排掩护"
        };
        /// <summary>
        /// Twenty-one victory lines; CheckWinTalk below is a shorter set that shares most of them.
        /// </summary>
        public static string[] WinTalk = new string[]
        {
        "还算有惊无险",
        "比预想中轻松一些",
        "胜利女神在向我们微笑",
        "兄弟们干的不错！",
        "幸好有你们站在我身旁",
        "保持这个气势",
        "胜！",
        "敌军击破！",
        "敌方已经溃败",
        "敌方无人生还",
        "看来真神站在我们这边",
        "看来真神眷顾着我们",
        "他们选错对手了",
        "不算太难",
        "本以为他们能做的更好",
        "局势正在好转",
        "我们越来越擅长这个了",
        "真是不堪一击",
        "对面应该派些更能打的过来",
        "最后一个敌人倒下了！",
        "求生者死，求死者生！"
        };
        /// <summary>
        /// Fifteen lines; CheckDieInFightTalk below is a nine-line subset.
        /// </summary>
        public static string[] DieInFightTalk = new string[]
        {
        "干",
        "唔啊",
        "可恶",
        "完了", 
        "糟糕",
        "唔",
        "啊",
        "操",
        "混蛋",
        "不可能",
        "怎么会",
        "不",
        "别",
        "救命！",
        "妈妈！"
        };
        /// <summary>
        /// Each line carries #HeroName#, which is plain text here; callers must replace it with a
        /// name before display.
        /// </summary>
        public static string[] DieInFightTeamMateTalk = new string[]
        {
        "他们干掉了#HeroName#！",
        "请求支援！#HeroName#倒下了！",
        "坚持住！#HeroName#！",
        "快掩护！#HeroName#中弹了！"
        };
        /// <summary>
        /// Seventeen lines; CheckBigSkillTalk below keeps twelve of them.
        /// </summary>
        public static string[] BigSkillTalk = new string[]
        {
        "尝尝这个！",
        "下地狱去！",
        "直面我的怒火！",
        "正义！",
        "死到临头！",
        "上！",
        "你会死的很惨！",
        "审判！",
        "破！",
        "为了斯卡利亚！",
        "你会后悔的！",
        "大错特错！",
        "受死！",
        "破绽百出！",
        "罪无可恕！",
        "死有余辜！",
        "你死定了！"
        };
        /// <summary>
        /// The comma after the last entry is allowed in C# and adds no empty element, so the array
        /// holds twenty lines.
        /// </summary>
        public static string[] FinishSearchTalk = new string[]
        { 
        "最好的消息是，我还活着",
        "又拿下一分，局势正在好转",
        "开始有点想念温暖舒适的营地了",
        "回去我要大吃一顿！",
        "探索完成，革命更进一步了",
        "感谢真神，又一次选择了我们",
        "又一次微小的成功",
        "没什么能阻挡我们继续前进，伙计们",
        "一次收获颇丰的狩猎之行",
        "我的表现还算不错吧",
        "干的不错，伙计们",
        "不得不说，我们的合作越来越棒了",
        "很高兴看到革命力量又壮大了一些",
        "强大的力量和坚定的意志，成功，原来如此轻松",
        "我还期待着更难的挑战呢",
        "有惊无险的旅程，还有什么好奢求的呢？",
        "仿佛看到了黎明前的曙光",
        "手中的枪就是我们最好的通行证",
        "实话说还有些意犹未尽",
        "留守队员一定很想念我们...带回的战利品",
        };
        public static string[] PickUpTalk = new string[]
        { 
        "别人的垃圾可能是我的宝贝",
        "把这也带上",
        "再小的东西也不能漏下",
        "不错的选择",
        "能多拿些总是好的",
        "差点漏了这个",
        "这会很有帮助",
        "谁会把这么好的东西扔在这儿",
        "这个我们收下了",
        "好眼力",
        "我怎么没发现这玩意",
        "带上这个",
        "又一个小收获",
        "漏了这个我会后悔一生的",
        "利用上每一分每一毫",
        "这玩意也能派上用场？",
        "虽然不算是本职工作，但真让人乐此不疲"
        };
        /// <summary>
        /// Fifteen lines; CheckLowHpTalk shares eleven of them and adds one of its own.
        /// </summary>
        public static string[] LowHpTalk = new string[]
        {
        "已经到极限了",
        "快不行了",
        "到此为止了吗",
        "唔~可恶",
        "我受伤了！",
        "需要医疗援助",
        "要死在此地了吗？",
        "失血过多了",
        "掩护！掩护！",
        "糟糕",
        "情势不妙啊",
        "天旋地转了",
        "唔，准备撤退",
        "怎么会",
        "情势不太对劲"
        };
        /// <summary>
        /// Sixteen lines, most copied from WinTalk, with several replaced.
        /// </summary>
        public static string[] CheckWinTalk = new string[]
        {
        "还算有惊无险",
        "比预想中轻松一些",
        "胜利女神在向我们微笑",
        "兄弟们干的不错！",
        "幸好有你们站在我身旁",
        "保持这个气势",
        "胜！",
        "敌方已经溃退",
        "不算太难",
        "本以为他们能做的更好",
        "局势正在好转",
        "我们越来越擅长这个了",
        "真是不堪一击",
        "阿卡杜拉应该派些更能打的过来",
        "最后一个敌人撤退了！",
        "敌军已经撤退"
        };
        /// <summary>
        /// Every entry also appears in DieInFightTalk.
        /// </summary>
        public static string[] CheckDieInFightTalk = new string[]
        {
        "唔啊",
        "可恶",
        "完了",
        "糟糕",
        "唔",
        "啊",
        "不可能",
        "怎么会",
        "不"
        };
        /// <summary>
        /// Every entry also appears in BigSkillTalk.
        /// </summary>
        public static string[] CheckBigSkillTalk = new string[]
        {
        "尝尝这个！",
        "下地狱去！",
        "直面我的怒火！",
        "正义！",
        "上！",
        "审判！",
        "破！",
        "为了斯卡利亚！",
        "你会后悔的！",
        "大错特错！",
        "破绽百出！",
        "罪无可恕！"
        };
        public static string[] CheckLowHpTalk = new string[]
        {
        "已经到极限了",
        "到此为止了吗",
        "唔~可恶",
        "我受伤了！",
        "需要医疗援助",
        "掩护！掩护！",
        "糟糕",
        "情势不妙啊",
        "天旋地转了",
        "唔，敌人的火力太猛了",
        "怎么会",
        "情势不太对劲"
        };
        
    //地图
        //地块原始y轴坐标
        public static float EventIconPosY = -0.075f;
        /// <summary>
        /// Paired with EventIconPosY above as the fixed Y and Z positions for event icons.
        /// </summary>
        public static float EventIconPosZ = -1.8f;
    //剧情
    //事件
        //遗迹古墓
            public static string[] TombChoice = new string[] { "微笑神父", "虚度光阴者", "囚犯", "酒鬼", "军人", "正直的官员", "守财奴", "贪官污吏", "肥宅", 
                "模糊的字迹" , "善良之人" , "邪恶之人" , "暴怒者" , "最爱的小猫咪" , "永生不死者" , "平凡的农民" , "狂热信徒" , "受人尊敬的教师",
                "富豪的幼子" , "帮派份子" , "大高个" , "抑郁症患者" , "程序员" , "摇滚乐爱好者" , "富有才华的诗人" , "惯偷","军阀"    
                };

            public static string[] RandomFoodMaterial = new string[]{ "牛肉" ,"奇怪的肉","羊肉" , "鱼肉" , "鸡肉" , "鸭肉" , "猫肉" , "狗肉" , "呕吐物" , 
                "猪肉" , "蔬菜" , "土豆" , "黄瓜" , "番茄" , "奶油" , "蜥蜴" , "昆虫" , "鳄鱼肉" , "药草" , "水果" , "咖喱" , "腐烂物"
                };

            public static string[] RandomFoodType = new string[]{ "沙拉" , "炖菜" , "烧烤" , "浓汤" , "寿司" , "三明治" , "汉堡" , "串烧" , "甜品" , 
                "披萨" , "布丁" , "酱汁" , "煎饼" , "炒饭"
                };
        //大狩猎事件
            public static string[] SearchPeopleName = new string[]{"革命军战士","政府军战士","政府军战士","平民","平民","难民","难民","农民","农民","商人", "革命军官",
                "政府军官","雇佣兵","旅行医生","强盗","强盗头目","政府军逃兵","革命军逃兵","奴隶","奴隶贩子","农场主","银行家", "机械专家","#DIPFORCENAME#特工","死刑逃犯", "当地部落民", "传教士"

            };
            /// <summary>
            /// Every entry also appears in SearchPeopleName. That array lists some roles twice, so
            /// a uniform random pick from it lands on those roles twice as often.
            /// </summary>
            public static string[] GoodSearchPeopleName = new string[]{"商人","革命军官","政府军官", "旅行医生","强盗头目","奴隶贩子","农场主","银行家", "机械专家"};
            /// <summary>
            /// Five special roles, none of which appear in SearchPeopleName.
            /// </summary>
            public static string[] SpeSearchPeopleName = new string[] { "雏菊公司业务员", "石油公司董事", "军火商人", "当地部落酋长", "教团审判长" };

        //荒废的古墓
            public static string[] AncientTombType = new string[]{"走廊","陷阱","深渊","巨型鼠群","一堆陶罐","石棺","小金库","奴隶殉葬室","陪葬品室",
                "副墓室","鳄鱼池","上锁的石门","秘密通道","石油管道","坍塌的走廊"
            };
            /// <summary>
            /// Fifteen descriptions, index-aligned with the fifteen room types in AncientTombType.
            /// Here "\\n" in source yields a backslash followed by n, not a newline, so display
            /// code must convert it. The thirteenth description holds #Target0# to #Target3#, which
            /// fit the four names in AncientTombHidenRoadName.
            /// </summary>
            public static string[] AncientTombDescribe = new string[]{"一条幽暗的走廊通向陵墓内部，两边的墙壁雕刻着难解的象形文字，在晃动的火光中仿佛在肆意扭动。",
                "这条走廊中央安装着数个压板，一旦触发，没人知道我们会遭遇怎样的陷阱，可惜这是继续深入探索的唯一通道。", 
                "道路在寂静中延伸，直到一条巨大的深渊将它彻底截断。你们往下看去，无尽的黑暗和从地底吹来的闷热空气扑面而来。想要越过这条深渊绝对不是件容易的事。",
                "这间房间空空荡荡的，直到你们走到中央，突然四周渐渐响起了异常嘈杂的叽叽喳喳声，一群群乌云从角落和墙面的缝隙中涌出。等你们反应过来时，已经被饥饿的巨型老鼠群给彻底包围了！",
                "这间房间看起来是某种小型的储藏室，里面除了一堆四散摆放的陶罐之外，没什么别的东西。", 
                "这件小型墓室的天花板异常低矮，你们只能弯腰进入。一个远古石棺摆放在房间正中央，散发着阵阵陈腐的气息。",
                "这间房间比其他地方要亮一些，原来是中央堆放着一小堆金条和古代钱币映照着火炬，折射出蛊惑人心的耀眼光芒。虽然队员们已经手痒难耐，但从斯卡利亚的传统来讲，这些金银财宝上必然涂有剧毒，贸然拿取可能会付出相当惨痛的代价。", 
                "进入房间的一瞬所有光芒都暗淡下来，大量人类的头骨，盆骨，腿骨散落在地面上，在房间中央更是堆成了两米高的小山。前进时整个房间充斥着骨头被踩断时的咔嚓脆响。\\n很显然有不少远古的遗物，也会有大量的陷阱隐藏其中，如果贸然搜索，将会面临一定的风险。", 
                "这间房间里摆放着少量陪葬品，从容貌丑陋的土偶，意义不明的石刻，到镶嵌着宝石的精美花瓶和家具。尽管想要全部拿走，但时间和负重有限，我们只能从中挑选一件。", 
                "这间副墓室没有其他出口，房间中央摆放着三具石棺。根据斯卡利亚传统，这里面有一具是继续前进的通道，另外两具则是填充了大量毒气的陷阱，我们必须小心选择。", 
                "当你们听到隐约的潺潺水声时，一片宽阔的地下湖突然出现在眼前，上面漂浮着几截神似枯木，但很明显是鳄鱼的生物。向下望去，深邃幽寒的水中似乎也有大量鳄鱼的身影在游动。两岸之间只有一根看上去腐坏程度相当严重的独木桥连接。", 
                "一扇厚重的石门在走廊尽头挡住你们的去路，上面雕刻着一些凶神恶煞的古代战士形象。它似乎由一个异常复杂的机关装置所控制，我们可以试着破解，或是干脆用蛮力解决这个障碍。",
                "一堵厚厚的墙出现在走道尽头，墙面上雕刻着一张狰狞的人脸，眼睛，鼻子，嘴巴，耳朵都是独立可以按动的按钮。看来要按照一定的顺序按动按钮才能通过。\\n人脸旁刻着一串谜语般的文字：“#Target0#在#Target3#之前，#Target1#和#Target2#在中间”", 
                "一条古代的排水管道裸露在地面上，里面积蓄着浅浅一层石油，应该是从管道的另外某处破损位置渗漏进来的。", 
                "这条走廊发生过大面积的坍塌，碎石和砂砾将通路完全堵塞了，看来想要继续前进少不了一番挖掘工作。"};
            public static string[] AncientTombTrapName = new string[]{"箭矢陷阱","毒蛇陷阱","火油陷阱","恶臭陷阱"};
            public static string[] AncientTombHidenRoadName = new string[]{"眼睛","鼻子","嘴巴","耳朵"};
        //遗弃的火车
            public static string[] AbandonTrainCargoType = new string[]{"运钞","食品","原油","建材","医疗","军备","客运","贵宾"};
        //毫无生气的村庄
            public static string[] RuinRoomType = new string[]{"杂乱的房间","崩塌的房间","空荡的房间","摇摇欲坠的房间","客厅","厨房","厕所",
                "书房","卧室","储藏室","餐厅","衣帽间"};
        //神奇树洞
            public static string[,] TreeHoleText = new string[,]{ {"一只松鼠" , "活动物体","吱吱声" , "松果的气味"} , {"一大罐蜂蜜" , "罐状物体" , "香甜的气味" , "黄色粘稠"},
                {"一堆碎木材" , "堆状物体" , "没有声音和气味" , "碎裂的板材"} , {"一袋金币" , "袋状物体" , "没有声音和气味" , "金光闪闪"},
                {"一堆建筑垃圾" , "堆状物体" , "没有声音和气味" , "碎裂的板材" } , {"一桶石油" , "桶状物体" , "黑色粘稠" , "石油的气味"},{"一块奶酪" , "圆形物体" , "难闻的气味" , "乳汁的气味"},
                { "一些苹果" , "圆形物体" , "香甜的气味" , "水果的气味"} , {"一坨粪便" , "堆状物体" , "难闻的气味" , "黄色粘稠"} , {"一团蜜蜂" , "活动物体" , "嗡嗡声" , "香甜的气味"},
                {"一条毒蛇" , "活动物体" , "嘶嘶声" , "爬行动物的气味" } , {"一个捕兽夹" , "圆形物体" , "没有声音和气味" , "锯齿状金属"} , 
                {"一堆腐烂垃圾" , "堆状物体" , "难闻的气味" , "黑色粘稠"} , {"一罐生化毒气" , "罐状物体" , "刺鼻的气味" , "绿色气体"} , {"一枚燃烧弹" , "罐状物体" , "石油的气味" , "危险标志"},
          {"一桶陈酿" , "桶状物体" , "香甜的气味" , "酒精的气味"} , {"一袋尸骨" , "袋状物体" , "难闻的气味" , "血腥的气味"},{"一只彩虹鸟" , "活动物体" , "叽叽喳喳声" , "彩色"},
                { "一个巫术骷髅" , "圆形物体" , "刺鼻的气味" , "危险标志"} , { "一窝乌鸦" , "活动物体" , "叽叽喳喳声" , "黑色"}

            };

            /// <summary>
            /// Twenty lines, the same count as the rows of TreeHoleText, so index i can pair with
            /// row i.
            /// </summary>
            public static string[] DigTreeTalkText = new string[]{"真是可爱！","真是健康又美味！","真是毫不意外","哪个天才把它藏到这儿的？","这儿又不是垃圾桶",
                "为什么大家都喜欢往树洞里藏东西？","这是什么新的发酵方式吗？","先尝尝甜不甜","谁他妈这么恶趣味！","...快跳进水里！","快！我需要抢救！",
                "哎呀我的手！","真是恶心！","...糟糕！","...快卧倒！","别急别急，每人都能分一杯","又有变态杀人狂出现了？",
                "绝对可以卖个好价钱","有点恶心，但我知道有收藏家愿意低价收购这个","今天有点晦气！"};

        //路边记者

            public static List<string> ReporterUselessText = new List<string>{ "批评家指出，国际社会并没有把对无辜民众的同情转化为实际的人道主义救援行动，而是停留在大量“无意义的口头声援”上",
            "根据当地记者观察，尽管如此，各方面情况依旧没有得到改善，相反，各地的经济以及人权状况一直在降低",
            "在近期讲话中，对于军事行动的一番激进言论引发了国际社会大量的关注和不信任，毕竟如今极其不稳定的局势随时可能再次恶化",
            "多个组织表示对此负责，而有关部门却始终没有披露进一步的信息。从我们目前所知的为数不多的信息中可以得知",
            "对这种不人道的行为表示了强烈谴责和严重关注，但由于目前混乱的国内局势和一贯软弱的外交政策，他们很可能继续保持孤立主义",
            "针对这个问题并没有正面回答，而是选择了使用各种模糊的词汇和“可能”“或许”来进行回避。这反而扩大了这种不信任情绪的滋长",
            "根据当地记者观察，局势正在发生这显而易见的剧变，而这种剧变的走向没有人能够预测。唯一可以确认的是",
            "唯一可以确定的是，东部地区正在逐渐脱离掌控，西部地区则有些摇摆不定，但据前线消息称，至少目前为止，西部地区依旧保持着",
            "这是他们最不愿意看到，但又是无可避免正在切实发生的事。很明显，他们过去为了遏制这一趋势做出了非常多的努力，未来也会",
            "战争的态势朝着越来越扑朔迷离的方向发展。战争评论员指出，如今说任何一方会取得胜利都是非常鲁莽，毫无根据的判断，因为",
            "大部分区域出现了胶着化倾向，战线也在两军的拉锯战中反复推移，基本维持了动态平衡。评论员所担心的是，一旦这种状况",
            "否认了所有关于他们家族贪污受贿以权谋私的指控，并声称这是一次有针对性的巨大阴谋和无耻污蔑，并将对造谣者",
            "并没有明确表态，而是声称一切将由真神决定。对这种模棱两可的答案双方似乎都不能完全满意。看得出如果",
            "近日正式进驻，在遭到了数次不明武装的袭击后，指挥官决定撤退出该冲突地点，并表示这次撤离行动只是暂时性的，并不排除",
            "明确表示，不会干涉他国内政，但为了制裁残忍暴行并维持基本的国际人道主义，不得不采取强有力的有效手段来",
            "发言人指出，不排除存在大规模杀伤性武器的可能性，包括但不限于生化武器，放射性武器以及各种不符合国际公约的",
            "行动造成了大量的平民伤亡和民房毁坏，但声称，其中有九成是潜伏的暴乱分子以及经过专业训练的恐怖主义煽动者",
            "战斗机在短暂交战后迅速撤离，该方面声称这是为了保护自己的边境安全，并否认了非法侵占领土的“不实传闻”",
            "尸横遍野，血流成河的惨状。难民正在大量向国家边境涌去，并对周边国家的边防以及相关部门工作造成了巨大的压力",
            "看得出来，他们还没有决定好这次要支持哪一方。但现在看来，留给他们左右摇摆的时间已经不多了。与此同时"
            };

            /// <summary>
            /// Fifteen subjects. The three question pools and the answer pool have different
            /// lengths, 15, 14, 12 and 15, so each needs its own index range.
            /// </summary>
            public static string[] ReporterQuestionText0 = new string[]{"革命军","政府军","国际社会","霸主","欧洲联合","自由岛链","部落大会",
            "北方共和国","萨其尔","教团","周边国家","叛乱势力","强盗帮派","游击队","部落军阀"
            };

            public static string[] ReporterQuestionText1 = new string[]{"战斗方式","组织架构","政治主张","近期行为","军事行动","经济封锁","贸易协定",
            "石油贸易","进出口条例","军备扩张","武器进出口","威胁言论","救援行动","国际援助"
            };
        
            public static string[] ReporterQuestionText2 = new string[]{"乐观","悲观","气愤","恼怒","悲伤","兴奋","震怒","鼓舞","悲愤","高兴","冷漠","关注"
            };

            public static string[] ReporterAnswerText = new string[]{"没错","...(沉默)","是的","不是的","无可奉告","不知道","也许吧","有可能",
            "不可能","大错特错","这是污蔑！","愚蠢！","正是如此","非常精确","完全正确"
            };

            public static string[] ReporterAnswerPlayerSpeakText = new string[]{"哪来那么多傻逼问题","头有点痛","到底还有几个问题","Zzzzz","你在说啥？","啊？"
            };

        //糖果小店
            public static string[,] SugarBeanText = {
            {"红色糖豆","血腥味","力量"},
            {"黄色糖豆","牛油味","体质"},
            {"绿色糖豆","生菜味","敏捷"},
            {"蓝色糖豆","厕所清洁剂味","智力"},
            {"紫色糖豆","茄子味","意志"},
            {"橙色糖豆","辣椒味","伤害"},
            {"青色糖豆","漱口水味","命中"},
            {"粉色糖豆","肥皂味","生命"},
            {"棕色糖豆","咖喱味","士气"},
            {"褐色糖豆","鼻屎味","护甲"},
            {"白色糖豆","牙膏味","速度"},
            {"灰色糖豆","灰尘味","闪避"}
            };
            //金糕，银糕，虹糕
            public static string[,] SpeSugarBeanText = {
            {"金色糖豆","金矿味","全属性"},
            {"银色糖豆","脑浆味","闪避"},
            {"彩色糖豆","彩虹味","伤害 命中 速度"},
            {"黑色糖豆","黑洞味","护甲 韧性 格挡"}
            };
        //小偷小摸
            public static string[] DoorTrapName = new string[]{"尖刺陷阱","电击陷阱","猎枪陷阱","炸药陷阱","硫酸陷阱","防盗陷阱","小丑陷阱"};
            /// <summary>
            /// Seven values, one for each entry of DoorTrapName, ranging from 1 to 5.
            /// </summary>
            public static int[] DoorTrapAttri = new int[]{1,3,2,5,4,3,5};
        //研究中心
            public static string[] WineName = new string[]{"啤酒","红酒","朗姆酒","伏特加"};
            public static string[] ExperimentName = new string[]{"生命药剂","士气药剂","治愈药剂","炼金药剂","饱腹药剂","强酸弹药","隐形药剂","制造腐烂物","陈酿药剂","精力药剂","振奋药剂"};
            /// <summary>
            /// Eight action names.
            /// </summary>
            public static string[] ConsoleName = new string[]{"广播演讲提振士气","降低最低危险等级","调离本地军队","误导运输部队","特殊武器配送","联系强力佣兵","联系神秘医生Dr Chen","安排魔鬼式特训"};
            public static string[] MachineToolName = new string[]{"石油精炼","切削木材","打磨石块","熔炼金属","组装电子元件","强力弹药","校准枪械","修补护甲","轻量护具"};
            public static string[] OilWellState = new string[]{"冒出黑烟和焦糊气味","冒出轻微灰烟","不冒烟雾且中频率晃动","高频率晃动"};
            /// <summary>
            /// Four outcomes ordered from best to worst.
            /// </summary>
            public static string[] SuccessText = new string[]{"大成功","成功","失败","大失败"};

    //载具
        public static string[] CarPartEffectText = new string[]{"持续时间[46FF4F][b] +","冷却时间[46FF4F][b] -","增压油耗[46FF4F][b] -","增压速度[46FF4F][b] +"};
        /// <summary>
        /// Each text ends in a sign and an open color-and-bold tag, so a caller appends the number,
        /// e.g. "+" then "20". Four entries, index-aligned with PlaneSkillPartAddRate.
        /// </summary>
        public static string[] PlanePartEffectText = new string[]{"辅助灭火[46FF4F][b] +","冷却时间[46FF4F][b] -","侦查范围[46FF4F][b] +","侦查效率[46FF4F][b] +"};
        
        /// <summary>
        /// Seven, the same as PlaneSkillBaseCdDay.
        /// </summary>
        public static float CarSkillBaseCdDay = 7;
        public static float CarSkillBaseLastHour = 12;
        /// <summary>
        /// Four rates, index-aligned with the four texts in CarPartEffectText: the first two parts
        /// count 1 and the last two count 2.
        /// </summary>
        public static float[] CarSkillPartAddRate = new float[]{1,1,2,2};
        public static float PlaneSkillBaseCdDay = 7;
        /// <summary>
        /// Same as the vehicle rates except the first part counts 0.5.
        /// </summary>
        public static float[] PlaneSkillPartAddRate = new float[]{0.5f,1,2,2};

    //营地

    //打工事件
        //零食铺
            public static string[] SnackName = new string[]{"黑胡椒味薯片","落日沙士","彩色糖豆","牛奶巧克力","爆辣玉米片","芝士威化"};
        //地上的闪光物
            public static List<string> shiningStuffName = new List<string>{ "一枚硬币", "一块废铁", "一块黄金", "一枚钻戒", "一枚地雷", "一枚胸针", "一台手机", "一件军用饰品" };
        //弃置的背包
            public static List<string> springBagText = new List<string>
            {
            "这个破旧的大旅行包不知道被谁丢弃在这儿",
            "包里空荡荡的，看样子被彻底洗劫过",
            "左侧口袋有张画着路线的地图，似乎是运送什么货物？",
            "右侧口袋空无一物，但是侧后方有缝合的痕迹",
            "缝合处里原来有个夹层！是时候搜寻下了"
            };
        //女巫的

            public static List<string> WitchTalkText = new List<string>
            {
            "尝尝就知道了！女巫特调！很好吃的！嘎嘎嘎！",
            "革命？我看到了胜利...和失败！一半胜利，一半失败！嘎嘎嘎！",
            "血腥杀戮之后是...更血腥的杀戮！嘎嘎嘎！我喜欢你！嘎嘎嘎！"
            };

        //潜入小队的项目
            //开锁集训营
            public static List<string> LockPickTestSuccessRateText = new List<string>
            {
                "毫无疑问垫底了",
                "你们真的有认真比赛吗？",
                "成绩不太理想",
                "不错的成绩",
                "很优秀的成绩，看来你们有练习过",
                "非常不错的成绩，接近完美了！",
                "惊人的成绩，我想应该是冠军了！"
            };
            //手腕摔角赛
            public static int WristRoundNum = 15;
            /// <summary>
            /// Four results ordered from no placing up to champion.
            /// </summary>
            public static List<string> WristSuccessRateText = new List<string>
            {
                "没有获得名次...不过别太沮丧，明年再战吧！",
                "第三名。对于初次参赛者来说，算是不错的成绩了。",
                "第二名。相当优秀的成绩，明年努力夺冠吧！",
                "新的冠军诞生了！能给我份签名吗？"
            };
            /// <summary>
            /// Four rewards in the same order as WristSuccessRateText, so result index r selects
            /// reward r.
            /// </summary>
            public static List<string> WristRewardText = new List<string>
            {
                "安慰奖-健康特饮。独家秘方，强身健体，你们真的很需要这个。",
                "三等奖-急救药品。一般来说，第三名都用得上这个！",
                "二等奖-所有酒吧饮品5折！出示这张证书就行了，敞开肚子喝吧！",
                "头等奖-冠军金护腕！虽然不是黄金做的，但很有纪念意义。"
            };
            /// <summary>
            /// Three options; PracticeHelpText below also has three.
            /// </summary>
            public static List<string> WristCheatText = new List<string>
            {
                "手心挠痒",
                "偷偷做鬼脸",
                "调节呼吸"
            };
            public static List<string> PracticeHelpText = new List<string>
            {
                "稳定手臂",
                "屏住呼吸",
                "平复心情"
            };
            //找出游戏厅的卡车
            public static float SelfBulletPosX = -2;
            /// <summary>
            /// With the two Y values below, sets where own bullets start: the upper Y of 0.85 sits
            /// above the back Y of -0.3.
            /// </summary>
            public static float SelfUpperBulletPosY = 0.85f;
            public static float SelfBackBulletPosY = -0.3f; 
            /// <summary>
            /// Four min/max pairs, each 0.1 wide and mirrored around zero: -0.45 to -0.35, -0.3 to
            /// -0.2, 0.2 to 0.3 and 0.35 to 0.45, leaving -0.2 to 0.2 uncovered. Column [i,0] is
            /// the lower bound and [i,1] the upper.
            /// </summary>
            public static float[,] TyrePosRange = {{-0.45f,-0.35f} , {-0.3f,-0.2f} , {0.2f,0.3f} , {0.35f,0.45f}};
            /// <summary>
            /// Five ratings ordered from fastest to slowest.
            /// </summary>
            public static List<string> FindTruckTimeText = new List<string>
            {
                "非常惊人的速度！我们可以去参加奥运会了",
                "可喜可贺！比原定计划快上许多",
                "尽管有些小失误，总体来说结果不赖",
                "马马虎虎,但至少目的达成了",
                "一路失误连连...哎，再接再厉吧"
            };
        //养伤治病
            public static float HospitalCureRate = 2;
        //户外训练
            //士官的打靶练习场

        //荒野的作战会议室

            public static float FightStageAddDamage = 0.25f;
            /// <summary>
            /// Both durations are 10.
            /// </summary>
            public static float DefenceLastTime = 10;
            public static float CaptureLastTime = 10;
    //突发事件
        //废弃炮台的突袭战事件
        //游猎商贩的自由贸易事件
            public static List<string> HeavyLevelName = new List<string>{"轻型","中型","重型"};
            /// <summary>
            /// Set to 0, so any product with it is 0 and any sum with it is unchanged.
            /// </summary>
            public static float HeavyLvEffectRate = 0;
            public static List<string> FreeTradeTalkText = new List<string>
            {
            "多谢惠顾",
            "狩猎愉快",
            "明智的选择",
            "我就喜欢你这种爽快人",
            "合作愉快",
            "最近生意越来越难做了",
            "干我们这行,风险可不比闹革命低",
            "一手交钱，一手交货",
            "哪里有生意，哪里就有我",
            "这年头，像你们这么诚实可靠的客户已经越来越少了"
            };
        //大路边Car碸k该Γ
            public static List<string> CarPartName = new List<string>{"车身","轮胎","发动机","油箱","人员"};
            /// <summary>
            /// Four base values lining up with the first four names in CarPartName; the fifth name,
            /// for crew, has no entry in this list.
            /// </summary>
            public static List<float> CarPartBaseHp = new List<float>{100,60,50,40};
            /// <summary>
            /// Accuracy changes for the same four parts: 0 for the first, then -0.25, -0.35 and
            /// -0.45.
            /// </summary>
            public static List<float> CarPartAccChange = new List<float>{0,-0.25f,-0.35f,-0.45f};
            /// <summary>
            /// Four rows, one per part, and four columns whose penalties step down evenly:
            /// 40/30/20/10, 100/75/50/25 and 200/150/100/50 percent, so column 0 is the harshest.
            /// </summary>
            public static string[,] CarPartHpPercentText = new string[4,4]{
            {"其他部位受到伤害+40%","其他部位受到伤害+30%","其他部位受到伤害+20%","其他部位受到伤害+10%"},
            {"所有部位闪避率-40%","所有部位闪避率-30%","所有部位闪避率-20%","所有部位闪避率-10%"},
            {"速度-100%","速度-75%","速度-50%","速度-25%"},
            {"着火概率+200%","着火概率+150%","着火概率+100%","着火概率+50%"}
            };
            //突兀的载具遭遇战的选项
            public static List<string> MiddleRoadEventName = new List<string>{"遭遇敌对载具！","遭遇强盗载具！","突袭敌方载具！","敌方埋伏！","发现敌方运输车辆！"};
            /// <summary>
            /// Three result names; CarFinalFightResultEventName below also has three and shares the
            /// last one.
            /// </summary>
            public static List<string> CarFightResultEventName = new List<string>{"载具战胜利！","载具战失败！","逃之夭夭"};
            public static List<string> CarFinalFightResultEventName = new List<string>{"击败装甲卫队","艰难逃生","逃之夭夭"};

            //车辆武器文字
            public static List<string> CarWeaponTypeName = new List<string>{"运输型","反步兵型","反装甲型","狙击型",
            "攻击型","突击型","干扰型","支援型","爆破型","喷火型"};
            /// <summary>
            /// Ten descriptions, index-aligned with the ten names in CarWeaponTypeName.
            /// </summary>
            public static List<string> CarWeaponTypeDescribe = new List<string>{"只配备了最基础的车载武器","配备了各种针对人员的车载武器",
            "配备了各种针对敌方车辆的车载武器","配备了各种远距离车载武器",
            "配备了各种中距离车载武器","配备了各种近距离车载武器",
            "配备了各种电磁干扰武器","配备了各种火焰，眩晕或电磁干扰武器",
            "配备了各种爆炸武器","配备了各种火焰武器"
            };
    //小卖店-装备识图购物
    public static string[,] SortTypeText = {{"获取时间","输出","等级","稀有度","价值"},{"获取时间","护甲","等级","稀有度","价值"},{"获取时间",string.Empty,string.Empty,"稀有度","价值"}};
    //小卖店-闲聊    
        
    //小卖店-赌博
        public static string[] GambleWelcomeText = new string[]{"欢迎光临","幸运女神在你头顶微笑，不来玩两局吗？","今天已有#RandomNum#名用户获得特等奖，或许下一个就是你！"};
        /// <summary>
        /// Like GambleWelcomeText and GambleLoseText, some lines hold #RandomNum#, which callers
        /// must replace with a number.
        /// </summary>
        public static string[] GambleWinText = new string[]{"手气不错，要再试试吗？","你是今天第#RandomNum#名幸运用户！恭喜你！","今天是你的幸运日",
        "恭喜中奖！","你是我见过最幸运的人","幸运女神青睐于你，为什么不抓住机会呢？","更大的奖在后面呢！我有预感"};
        public static string[] GambleLoseText = new string[]{"一次小失误，别灰心","加油，成功就在下一次","又失败了？没关系，我为你偷偷提高了概率",
        "每次失败都是在为最终的成功作铺垫","又有#RandomNum#名用户获得特等奖，或许下一个就是你！","幸运女神打了个盹，但我感觉她很快就会醒了"};
        public static string[] GambleHappyFaceText = new string[]{"\\\uFEFF (•◡•) /","≧◠◡◠≦✌","ヽ(✿ﾟ▽ﾟ)ノ","(>‿♥)","（‐＾▽＾‐）",
        "≧✯◡✯≦","(っ◔◡◔)っ ♥","♥(ˆ▽ˆԅ)"};
        /// <summary>
        /// The "\\" at the end of the second face yields one literal backslash.
        /// </summary>
        public static string[] GambleSadFaceText = new string[]{"(╥﹏╥)","/╯﹏╰\\"  ,"ヽ(｀皿´)╯","≧☉_☉≦","(☉_☉)"};
        //开局系统
            public static string[] LegacyUpdateText = new string[]{"初始属性","初始天赋","初始资源","初始材料","初始药品","初始武器","初始防具","初始饰品"};
            public static string[] CarMoveDirectionText = new string[]{"东","南","北"};
            /// <summary>
            /// Nine numerals for 1 to 9, so index n - 1 gives numeral n; index 9 or more throws
            /// IndexOutOfRangeException.
            /// </summary>
            public static string[] RomanNumText = new string[]{"Ⅰ" ,   "Ⅱ" ,   "Ⅲ" ,   "Ⅳ" ,   "Ⅴ" ,   "Ⅵ" ,   "Ⅶ" ,   "Ⅷ" ,   "Ⅸ"};//9个就够了
    //队伍预设站位
            public static float[] TeamFormationPlaceAcc = new float[]{1.2f,1.1f,1,0.9f};
            /// <summary>
            /// Marks follow TeamFormationPlaceAcc by index: 1.2 shows "▲▲", 1.1 "▲", 1 "-" and 0.9
            /// "▼".
            /// </summary>
            public static string[] TeamFormationPlaceAccMark = new string[]{"▲▲","▲","-","▼"};
            /// <summary>
            /// Accuracy falls from the first slot to the last while evasion rises: slot 0 has 1.2
            /// accuracy and 0.6 evasion, and slot 3 has 0.9 and 1.1.
            /// </summary>
            public static float[] TeamFormationPlaceEvade = new float[]{0.6f,0.8f,1,1.1f};
            /// <summary>
            /// Marks follow TeamFormationPlaceEvade by index: 0.6 shows "▼▼", 0.8 "▼", 1 "-" and
            /// 1.1 "▲".
            /// </summary>
            public static string[] TeamFormationPlaceEvadeMark = new string[]{"▼▼","▼","-","▲"};
    //小页面
        public static string[] CarPartSpriteName = new string[]{"_0004_icon_车身","轮胎","_0001_icon_发动机","_0002_icon_油箱","车组成员"};
    //罗塞塔项目
        //希伯来文	
        public static string[] SpeMagicText = new string[]{"קדושה","רשע"	,"חוכמה"	,"טיפש"	,"שחור"	,"לבן"	,"צהוב"	,"אדום"	,"ירוק"
        ,"שמן","מלח"	,"סוכר"	,"מזון"	,"מים"	,"מתכת"	,"כדור הארץ","עצים"};

    /// <summary>
    /// Applies the size and mode, then records all three values in PlayerPrefs under ScreenWidth,
    /// ScreenHeight and FullScreen so other code can restore them. Entries of ResulotionChoice are
    /// "WxH" strings, so a caller must split and parse them first, e.g. "1920x1080" into 1920 and
    /// 1080.
    /// </summary>
    public static void SetResolution(int width, int height,bool fullScreen)
    {
        // The engine carries out the switch rather than this call finishing it at once. The prefs
        // below are written whatever the outcome.
        Screen.SetResolution(width,height, fullScreen);
        PlayerPrefs.SetInt("ScreenWidth", width);
        PlayerPrefs.SetInt("ScreenHeight", height);
        // PlayerPrefs stores ints, floats and strings but no bools, so the flag is saved as 1 for
        // fullscreen and 0 otherwise. PlayerPrefs.SetInt changes only the in-memory store until
        // PlayerPrefs.Save runs or the application quits normally.
        PlayerPrefs.SetInt("FullScreen", fullScreen?1:0);
    }

    /// <summary>
    /// Switches only the mode and keeps the current size. It writes the same FullScreen key as
    /// SetResolution, so the stored flag reflects whichever of the two ran last.
    /// </summary>
    public static void SetFullScreen(bool fullScreen)
    {
        Screen.fullScreen = fullScreen;
        PlayerPrefs.SetInt("FullScreen", fullScreen?1:0);
    }

    /// <summary>
    /// Compares the stored "Language" string with "EN" using ordinal, case-sensitive equality, so
    /// "en" does not match. For EN it returns ": " when haveColon is true and " " otherwise; for
    /// any other value it returns string.Empty whatever haveColon is. For example, "Strength" +
    /// GetMiddleSpace(true) + "5" gives "Strength: 5" in EN and "Strength5" elsewhere.
    /// </summary>
    public static string GetMiddleSpace(bool haveColon)
    {
        return ReGameDataController.playerPrefData.playerPrefData.GetString("Language") == "EN"? (haveColon ? ": " : " ") : string.Empty;
    }

    /// <summary>
    /// Passes false, so the result is " " in EN and an empty string otherwise.
    /// </summary>
    public static string GetMiddleSpace()
    {
        return GetMiddleSpace(false);
    }
}
