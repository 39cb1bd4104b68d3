/*
 * Builds one randomized indoor level made of a horizontal row of rooms, each furnished, stocked
 * and populated from the scene, room and furniture tables in the inspector fields. Awake registers
 * the singleton and prepares the furniture table: it counts sprite variants and localizes text in
 * place, so both must run before GenerateRoom. GenerateRoom then chooses a room count and room
 * IDs, places the rooms and doors, and creates furniture through CreateNewFurniture and
 * SortFurniture. It then drops papers, items and rare pickups on furniture through
 * SetOnFurniturePos, and adds NPCs, hostages and events. Every spawned object is parented under
 * this controller, so OnDisable can clear the whole level by destroying the children.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
/// <summary>
/// 某个场景房间的随机布局
/// </summary>
public class RoomController : MonoBehaviour
{
   /// <summary>
   /// Set in Awake, so Instance is null until this component has awoken and points at the most
   /// recently awoken controller.
   /// </summary>
   static RoomController _instance;
   public static RoomController Instance { get { return _instance; } }
   /// <summary>
   /// Indexed by indoorSceneSetting.indoorSceneID; supplies room count range, candidate room ID
   /// lists, and the per-room special furniture, hostages, events, boss and NPC.
   /// </summary>
   public IndoorSceneData[] indoorSceneData;//该场景各种设定和房间编排
   /// <summary>
   /// Indexed by the room IDs stored in roomIDList; each entry gives the room's furniture pools,
   /// spawn rates, doors and the per-level cap roomMaxNum.
   /// </summary>
   public RoomData[] roomData;//全部房间设定
   /// <summary>
   /// Indexed by furniture ID; InitFurnitureNum, InitFurnitureDescribe and GenerateRoom overwrite
   /// some entries at runtime, so changes persist for later levels.
   /// </summary>
   public FurnitureData[] furnitureData;//全部家具设定
   public int[] aboveItemID;//家具上可能随机生成的可拾取物品资源
   public int[] aboveFurnitureID;//家具上可能随机生成的可拾取物品家具（书籍，电脑，实验台等）
   /// <summary>
   /// Indexed by the furniture depth after the 666 reduction; the value becomes the furniture's
   /// local z, and SortFurniture groups by comparing z against the first four entries.
   /// </summary>
   public float[] depthLevel;//家具深度对应的屏幕空间深度
   public GameObject roomPrefab;//生成的房间前背景模板
   public GameObject furniturePrefab;//生成的家具模板
   public GameObject leavePrefab;//生成的出口模板
   public GameObject blackPrefab;//生成的遮挡黑幕模板
   public GameObject roomItemPrefab;//生成的房间可拾取物品模板
   public GameObject hostagePrefab;//生成的宇航员模板
   public GameObject exit;//出口门
   public GameObject lightGlow;//灯泡和屏幕光晕模板
   /// <summary>
   /// Two entries, left and right local x bounds inside a room, used by SortFurnitureOneDepth to
   /// spread furniture.
   /// </summary>
   public float[] furnitureRandomXPos;//家具随机摆放的x坐标范围
   /// <summary>
   /// Must have an entry for every depth index used by furnitureData; random furniture is only
   /// offered while the current count at its depth is below this cap.
   /// </summary>
   public int[] maxDepthFurnitureNum;//家具深度对应的最大家具数量
   /// <summary>
   /// Scratch counters for the room being built, reset at the start of each room's furniture pass
   /// and raised for every furniture created.
   /// </summary>
   public int[] depthFurnitureNum;//当前家具深度对应的当前家具数量
   /// <summary>
   /// Compared against each skin's localized indoorName in CreateNewFurniture to choose a
   /// scene-specific skin.
   /// </summary>
   public string indoorSceneName;//当前所在室内场景对象
   public IndoorSceneSetting indoorSceneSetting;//当前室内场景生成选项
   /// <summary>
   /// Parallel to rooms: entry i is the roomData index chosen for rooms[i].
   /// </summary>
   public int[] roomIDList;//当前随机生成的房间ID列表
   public GameObject[] rooms;//当前随机生成的房间对象列表
   public bool finishSearchRoom;//搜查完所有房间的标识
   public LocalEvent sourceEvent;//生成本房间的上个事件
   /// <summary>
   /// Applied to each room background and also multiplied into every furniture's scale, so
   /// furniture-to-room scale ratios are computed by dividing by its x component.
   /// </summary>
   public Vector3 tempRoomScale;//生成的房间前背景scale缩放用
   public Vector3 tempBlackScale;//生成的遮挡黑幕scale缩放用
   /// <summary>
   /// Sprite variant counts must exist before any furniture is created, and text must be localized
   /// before CreateNewFurniture copies descriptions and choices.
   /// </summary>
   void Awake()
   {
      _instance = this;
      InitFurnitureNum();
      InitFurnitureDescribe();
   }
   /// <summary>
   /// 翻译事件家具描述和事件选项
   /// </summary>
   public void InitFurnitureDescribe()
   {
      // Translation replaces the stored keys with translated text, so running this a second time
      // would pass already translated text back to the lookup.
      for (int i = 0; i < furnitureData.Length; i++)
      {
         // Descriptions are translated only for event furniture, while choice texts below are
         // translated for every entry.
         if (IsEventFurniture(furnitureData[i]))
         {
            for (int j = 0; j < furnitureData[i].furnitureDescribe.Length; j++)
            {
               furnitureData[i].furnitureDescribe[j] = LTLocalization.GetText(furnitureData[i].furnitureDescribe[j]);
            }
         }
         for (int j = 0; j < furnitureData[i].eventChoices.Length; j++)
         {
            furnitureData[i].eventChoices[j].choiceText = LTLocalization.GetText(furnitureData[i].eventChoices[j].choiceText);
         }
      }
   }
   /// <summary>
   /// 判断是否为事件家具
   /// </summary>
   public bool IsEventFurniture(FurnitureData furnitureData)
   {
      // True when the entry has authored choices or any of the four generated choice types, whose
      // choices are built later in CreateNewFurniture.
      return furnitureData.eventChoices.Length > 0 || furnitureData.GenerateBook || furnitureData.GenerateConsoleDesk || furnitureData.GenerateExperiment || furnitureData.GenerateMachineTool;
   }
   /// <summary>
   /// 初始化家具组合数量
   /// </summary>
   public void InitFurnitureNum()
   {
      // Decides how many numbered sprite variants each furniture has, which CreateNewFurniture
      // uses to append a random suffix.
      for (int i = 0; i < furnitureData.Length; i++)
      {
         // A sprite stored under the bare name means no variants, so randomSpriteNum 0 makes
         // CreateNewFurniture load the bare name.
         if (Resources.Load("Indoor/Furniture/" + furnitureData[i].furnitureName) != null)
         {
            furnitureData[i].randomSpriteNum = 0;
         }
         else
         {
            // Counts consecutive suffixes starting at 0; for example resources named name0, name1
            // and name2 give 3, and counting stops at the first missing number even if later ones
            // exist.
            int j = 0;
            while (Resources.Load("Indoor/Furniture/" + furnitureData[i].furnitureName + j) != null)
            {
               j++;
            }
            furnitureData[i].randomSpriteNum = j;
         }
      }
   }
   /// <summary>
   /// 随机生成房间
   /// </summary>
   public void GenerateRoom()
   {
      // The max is raised by one because the integer Range excludes its upper bound; a
      // roomNumRange of {3, 5} yields 3, 4 or 5 rooms.
      int roomNum = UnityEngine.Random.Range(indoorSceneData[indoorSceneSetting.indoorSceneID].roomNumRange[0], indoorSceneData[indoorSceneSetting.indoorSceneID].roomNumRange[1] + 1);
      roomIDList = new int[roomNum];
      rooms = new GameObject[roomNum];
      for (int i = 0; i < roomNum; i++)
      {
         // AddChild parents each room under this controller, so all room positions are local to
         // it.
         rooms[i] = NGUITools.AddChild(gameObject, roomPrefab);
         rooms[i].GetComponent<SpriteRenderer>().sprite = Resources.Load("Indoor/Back/" + indoorSceneData[indoorSceneSetting.indoorSceneID].roomRandomBackName[UnityEngine.Random.Range(0, indoorSceneData[indoorSceneSetting.indoorSceneID].roomRandomBackName.Length)], typeof(Sprite)) as Sprite;
         rooms[i].transform.localScale = tempRoomScale;//设定房间的前背景的大小缩放
         // A single-room level gets both the entrance and the exit door and draws its ID from the
         // last-room list.
         if (roomNum == 1)//只有一个房间，那就直接是遇到Boss了
         {
            // The first room is always centered at local x 5; every later room is laid out from
            // it.
            rooms[i].transform.localPosition = new Vector3(5, 0, 0);
            rooms[i].GetComponent<OneRoomController>().seenThroughed = true;
            GameObject leave = NGUITools.AddChild(gameObject, leavePrefab);//设定出口门
            // The entrance door is only visual: its collider is disabled and its sign hidden.
            leave.GetComponent<Collider>().enabled = false;
            // Places the door at the room's left edge, so the door is fully outside: room center
            // minus half the scaled room width minus half the door width. With the room at x 5,
            // width 10, scale 1 and a door 2 wide, x = 5 - 5 - 1 = -1.
            leave.transform.localPosition = rooms[i].transform.localPosition + new Vector3(-0.5f * rooms[i].GetComponent<SpriteRenderer>().sprite.bounds.size.x * tempRoomScale.x - 0.5f * leave.GetComponent<SpriteRenderer>().sprite.bounds.size.x, GlobalData.DoorYPos, -10);
            leave.transform.Find("Sign").gameObject.SetActive(false);
            exit = NGUITools.AddChild(gameObject, leavePrefab);
            // Mirror of the entrance: the exit sits at the right edge, half its own width inward.
            // Its collider stays enabled, and it is stored in the exit field.
            exit.transform.localPosition = rooms[i].transform.localPosition + new Vector3(0.5f * rooms[i].GetComponent<SpriteRenderer>().sprite.bounds.size.x * tempRoomScale.x - 0.5f * exit.GetComponent<SpriteRenderer>().sprite.bounds.size.x, GlobalData.DoorYPos, -10);
            roomIDList[i] = indoorSceneData[indoorSceneSetting.indoorSceneID].lastRandomRoomID[UnityEngine.Random.Range(0, indoorSceneData[indoorSceneSetting.indoorSceneID].lastRandomRoomID.Count)];
         }
         else if (i == 0)//第一个房间
         {
            rooms[i].transform.localPosition = new Vector3(5, 0, 0);
            rooms[i].GetComponent<OneRoomController>().seenThroughed = true;
            GameObject leave = NGUITools.AddChild(gameObject, leavePrefab);//设定出口门
            leave.GetComponent<Collider>().enabled = false;
            leave.transform.localPosition = rooms[i].transform.localPosition + new Vector3(-0.5f * rooms[i].GetComponent<SpriteRenderer>().sprite.bounds.size.x * tempRoomScale.x - 0.5f * leave.GetComponent<SpriteRenderer>().sprite.bounds.size.x, GlobalData.DoorYPos, -10);
            leave.transform.Find("Sign").gameObject.SetActive(false);
            roomIDList[i] = indoorSceneData[indoorSceneSetting.indoorSceneID].firstRandomRoomID[UnityEngine.Random.Range(0, indoorSceneData[indoorSceneSetting.indoorSceneID].firstRandomRoomID.Count)];
         }
         else
         {
            // Each room is shifted right from the previous center by its own scaled width; with
            // equal 10-wide rooms at scale 1 the centers go 5, 15, 25.
            rooms[i].transform.localPosition = rooms[i - 1].transform.localPosition + new Vector3(rooms[i].GetComponent<SpriteRenderer>().sprite.bounds.size.x * tempRoomScale.x, 0, 0);
            if (i == roomNum - 1)//最后一个房间
            {
               exit = NGUITools.AddChild(gameObject, leavePrefab);//设定出口门
               exit.transform.localPosition = rooms[i].transform.localPosition + new Vector3(0.5f * rooms[i].GetComponent<SpriteRenderer>().sprite.bounds.size.x * tempRoomScale.x - 0.5f * exit.GetComponent<SpriteRenderer>().sprite.bounds.size.x, GlobalData.DoorYPos, -10);
               // Builds the candidates for the last room from lastRandomRoomID, dropping any ID
               // already used roomMaxNum times in earlier rooms.
               List<int> lastAvailableID = new List<int>();
               //限制不能有重复最后遭遇房的列表首部
               for (int k = 0; k < indoorSceneData[indoorSceneSetting.indoorSceneID].lastRandomRoomID.Count; k++)
               {
                  int sameRoomID_Num = 0;
                  for (int l = 0; l < i; l++)//循环到本房间前一个
                  {
                     if (roomIDList[l] == indoorSceneData[indoorSceneSetting.indoorSceneID].lastRandomRoomID[k])
                     {
                        sameRoomID_Num++;
                     }
                  }
                  // A roomMaxNum of 0 means unlimited; otherwise, with a cap of 1, an ID already
                  // chosen once is excluded.
                  if (roomData[indoorSceneData[indoorSceneSetting.indoorSceneID].lastRandomRoomID[k]].roomMaxNum == 0 || sameRoomID_Num < roomData[indoorSceneData[indoorSceneSetting.indoorSceneID].lastRandomRoomID[k]].roomMaxNum)
                  {
                     lastAvailableID.Add(indoorSceneData[indoorSceneSetting.indoorSceneID].lastRandomRoomID[k]);
                  }
               }
               // If every candidate is capped, the cap is ignored and any last-room ID is drawn.
               roomIDList[i] = lastAvailableID.Count > 0 ? lastAvailableID[UnityEngine.Random.Range(0, lastAvailableID.Count)] : indoorSceneData[indoorSceneSetting.indoorSceneID].lastRandomRoomID[UnityEngine.Random.Range(0, indoorSceneData[indoorSceneSetting.indoorSceneID].lastRandomRoomID.Count)];
            }
            else//不是第一个房间，也不是最后一个房间
            {
               // Same capped selection as for the last room, but over middleRandomRoomID, for
               // every room between the first and the last.
               List<int> middleAvailableID = new List<int>();
               //限制不能有重复中间遭遇房的列表首部
               for (int k = 0; k < indoorSceneData[indoorSceneSetting.indoorSceneID].middleRandomRoomID.Count; k++)
               {
                  int sameRoomID_Num = 0;
                  for (int l = 0; l < i; l++)//循环到本房间前一个
                  {
                     if (roomIDList[l] == indoorSceneData[indoorSceneSetting.indoorSceneID].middleRandomRoomID[k])
                     {
                        sameRoomID_Num++;
                     }
                  }
                  if (roomData[indoorSceneData[indoorSceneSetting.indoorSceneID].middleRandomRoomID[k]].roomMaxNum == 0 || sameRoomID_Num < roomData[indoorSceneData[indoorSceneSetting.indoorSceneID].middleRandomRoomID[k]].roomMaxNum)
                  {
                     middleAvailableID.Add(indoorSceneData[indoorSceneSetting.indoorSceneID].middleRandomRoomID[k]);
                  }
               }
               roomIDList[i] = middleAvailableID.Count > 0 ? middleAvailableID[UnityEngine.Random.Range(0, middleAvailableID.Count)] : indoorSceneData[indoorSceneSetting.indoorSceneID].middleRandomRoomID[UnityEngine.Random.Range(0, indoorSceneData[indoorSceneSetting.indoorSceneID].middleRandomRoomID.Count)];
            }
         }
         //设定房间的前背景上的门
         rooms[i].GetComponent<OneRoomController>().doorType = indoorSceneSetting.forceRoomDoorID.Count == 0 ? roomData[roomIDList[i]].AvailableDoorID[UnityEngine.Random.Range(0, roomData[roomIDList[i]].AvailableDoorID.Count)] : indoorSceneSetting.forceRoomDoorID[UnityEngine.Random.Range(0, indoorSceneSetting.forceRoomDoorID.Count)];
         // Counters are per room, so the depth caps apply to each room separately.
         for (int j = 0; j < depthFurnitureNum.Length; j++)//重置家具深度对应的当前家具数量
         {
            depthFurnitureNum[j] = 0;
         }
         for (int j = 0; j < indoorSceneData[indoorSceneSetting.indoorSceneID].roomSpeFurniture.Count; j++)//场景特殊家具生成
         {
            // A RoomID of 99 also matches the last room whatever the actual room count; other
            // values match by room index.
            if (i == indoorSceneData[indoorSceneSetting.indoorSceneID].roomSpeFurniture[j].RoomID || (indoorSceneData[indoorSceneSetting.indoorSceneID].roomSpeFurniture[j].RoomID == 99 && i == roomNum - 1))//最后一个房间常用99代替
            {
               int furnitureID = indoorSceneData[indoorSceneSetting.indoorSceneID].roomSpeFurniture[j].FurnitureID;
               // Depth values of 666 or more are reduced by 666 to get the index, e.g. 668 becomes
               // 2; this same reduction appears wherever depth is used as an index.
               int furnitureDepth = furnitureData[furnitureID].depth >= 666 ? furnitureData[furnitureID].depth - 666 : furnitureData[furnitureID].depth;
               depthFurnitureNum[furnitureDepth]++;
               // Special and must-have furniture are created before random furniture and count
               // toward depthFurnitureNum, but are not themselves limited by the depth caps.
               rooms[i].GetComponent<OneRoomController>().furnitureInside.Add(CreateNewFurniture(furnitureID, rooms[i]));
            }
         }
         for (int j = 0; j < roomData[roomIDList[i]].furnitureMustHave.Count; j++)//房间必有家具生成
         {
            int furnitureID = roomData[roomIDList[i]].furnitureMustHave[j];
            int furnitureDepth = furnitureData[furnitureID].depth >= 666 ? furnitureData[furnitureID].depth - 666 : furnitureData[furnitureID].depth;
            depthFurnitureNum[furnitureDepth]++;
            rooms[i].GetComponent<OneRoomController>().furnitureInside.Add(CreateNewFurniture(furnitureID, rooms[i]));
         }
         // Integer Range excludes the upper bound, so randomFurnitureNum {2, 5} gives 2, 3 or 4
         // random pieces.
         int furnitureNum = UnityEngine.Random.Range(roomData[roomIDList[i]].randomFurnitureNum[0], roomData[roomIDList[i]].randomFurnitureNum[1]);
         for (int j = 0; j < furnitureNum; j++)
         {
            List<int> availableFurniture = new List<int>();
            //限制重复的家具不能超过一定数量，以及确保家具深度对应的家具数量不超标
            for (int k = 0; k < roomData[roomIDList[i]].randomFurnitureID.Count; k++)
            {
               int sameFurniture = 0;
               // A piece that also appears in furnitureMustHave may appear one more time than it
               // is listed there, e.g. listed twice gives allowNum 3; any other piece gets
               // allowNum 2.
               int allowNum = roomData[roomIDList[i]].furnitureMustHave.Contains(roomData[roomIDList[i]].randomFurnitureID[k]) ? roomData[roomIDList[i]].furnitureMustHave.Count(s => s == roomData[roomIDList[i]].randomFurnitureID[k]) + 1 : 2;
               // Counts matches among furnitureInside entries with index below j, comparing object
               // names, which CreateNewFurniture sets to the furniture ID string.
               for (int l = 0; l < j; l++)
               {
                  if (rooms[i].GetComponent<OneRoomController>().furnitureInside[l].name == roomData[roomIDList[i]].randomFurnitureID[k].ToString())
                  {
                     sameFurniture++;
                     if (sameFurniture >= allowNum)
                     {
                        break;
                     }
                  }
               }
               int candidateDepth = (furnitureData[roomData[roomIDList[i]].randomFurnitureID[k]].depth >= 666 ? furnitureData[roomData[roomIDList[i]].randomFurnitureID[k]].depth - 666 : furnitureData[roomData[roomIDList[i]].randomFurnitureID[k]].depth);
               // A candidate must be under its repeat limit and its depth must still have room
               // under maxDepthFurnitureNum.
               if (sameFurniture < allowNum && depthFurnitureNum[candidateDepth] < maxDepthFurnitureNum[candidateDepth])
               {
                  availableFurniture.Add(roomData[roomIDList[i]].randomFurnitureID[k]);
               }
            }
            // When no candidate passes both limits, any random furniture ID from the room's list
            // is used anyway, ignoring the limits.
            int furnitureID = availableFurniture.Count > 0 ? availableFurniture[UnityEngine.Random.Range(0, availableFurniture.Count)] : roomData[roomIDList[i]].randomFurnitureID[UnityEngine.Random.Range(0, roomData[roomIDList[i]].randomFurnitureID.Count)];
            int furnitureDepth = (furnitureData[furnitureID].depth >= 666 ? furnitureData[furnitureID].depth - 666 : furnitureData[furnitureID].depth);
            depthFurnitureNum[furnitureDepth]++;
            rooms[i].GetComponent<OneRoomController>().furnitureInside.Add(CreateNewFurniture(furnitureID, rooms[i]));
         }
         // Positions are only assigned here; CreateNewFurniture leaves furniture at its default x
         // and y, so sorting must happen before anything is placed on top.
         SortFurniture(rooms[i].GetComponent<OneRoomController>().furnitureInside, rooms[i].transform.localPosition);
         // Plot papers are matched by room index i in this level, not by the room's data ID.
         List<PlotPaperText> availablePlotPaperText = new List<PlotPaperText>();
         for (int j = 0; j < indoorSceneSetting.plotPaperText.Count; j++)
         {
            if (indoorSceneSetting.plotPaperText[j].roomID == i)
            {
               availablePlotPaperText.Add(indoorSceneSetting.plotPaperText[j]);
            }
         }
         if (availablePlotPaperText.Count > 0)//生成指定房间ID中的关键剧情纸张物品
         {
            //随机预选有可能放置纸张物品的家具，并且把不能放置东西的他们剔除出列表
            List<int> plotPaperFurnitureID = new List<int>();
            // Only furniture that can hold items or props receives a paper; the list stores
            // indices into furnitureInside.
            for (int j = 0; j < rooms[i].GetComponent<OneRoomController>().furnitureInside.Count; j++)
            {
               int furnitureID = rooms[i].GetComponent<OneRoomController>().furnitureInside[j].GetComponent<Furniture>().furnitureID;
               if (furnitureData[furnitureID].randomAboveItemRate > 0 || furnitureData[furnitureID].randomAboveFurnitureRate > 0)
               {
                  plotPaperFurnitureID.Add(j);
               }
            }
            for (int j = 0; j < availablePlotPaperText.Count; j++)
            {
               GameObject paper = NGUITools.AddChild(gameObject, AreaGameController.Instance.paperPrefab);
               paper.GetComponent<PickUp>().noDestroy = true;
               paper.GetComponent<PickUp>().textTitle = availablePlotPaperText[j].textTitle;
               paper.GetComponent<PickUp>().textInfo = availablePlotPaperText[j].textInfo;
               if (plotPaperFurnitureID.Count > 0)//随机放到一个家具上
               {
                  int randomPos = plotPaperFurnitureID[UnityEngine.Random.Range(0, plotPaperFurnitureID.Count)];
                  // Removing the chosen index gives each paper a different furniture while
                  // candidates last; after that, remaining papers go to the floor.
                  plotPaperFurnitureID.Remove(randomPos);
                  int furnitureID = rooms[i].GetComponent<OneRoomController>().furnitureInside[randomPos].GetComponent<Furniture>().furnitureID;
                  // Furniture scale divided by room scale recovers the furniture's own random size
                  // factor, e.g. 0.9 when canScale rolled 0.9, or 1 when it cannot scale.
                  float sourceRoomScale = rooms[i].GetComponent<OneRoomController>().furnitureInside[randomPos].transform.localScale.x / tempRoomScale.x;
                  SetOnFurniturePos(paper, rooms[i].GetComponent<OneRoomController>().furnitureInside[randomPos], furnitureData[furnitureID], sourceRoomScale);
                  // Overrides the z set by SetOnFurniturePos with a fixed layer for plot papers.
                  paper.transform.localPosition = new Vector3(paper.transform.localPosition.x, paper.transform.localPosition.y, -2.31f);
               }
               else//没有合适的家具那就只能散落在地上了
               {
                  // Setting world position first puts the paper at the room's center, since both
                  // share this controller as parent; the next line adds the spread.
                  paper.transform.position = new Vector3(rooms[i].transform.position.x, rooms[i].transform.position.y, rooms[i].transform.position.z);
                  // Papers share the floor evenly: with 2 papers, paper 0 lands at room x plus
                  // [-5, 0) and paper 1 at plus [0, 5).
                  paper.transform.localPosition = new Vector3(paper.transform.localPosition.x + 10f * j / availablePlotPaperText.Count + UnityEngine.Random.Range(-5f, -5f + 10f / availablePlotPaperText.Count), -2.31f, -2.31f);
               }
               paper.transform.localScale *= 1.5f;
            }
         }
         // Prop furniture placed on top is not added to furnitureInside, so the later item loop
         // does not stock it.
         for (int j = 0; j < rooms[i].GetComponent<OneRoomController>().furnitureInside.Count; j++)//生成家具上的道具家具
         {
            int furnitureID = rooms[i].GetComponent<OneRoomController>().furnitureInside[j].GetComponent<Furniture>().furnitureID;
            float sourceRoomScale = rooms[i].GetComponent<OneRoomController>().furnitureInside[j].transform.localScale.x / tempRoomScale.x;
            if (furnitureData[furnitureID].randomAboveFurnitureRate > 0)
            {
               if (UnityEngine.Random.Range(0f, 1f) < furnitureData[furnitureID].randomAboveFurnitureRate)//随机一个家具概率
               {
                  List<int> availableFurniture = new List<int>(aboveFurnitureID.ToArray());//生成道具家具
                  int furnitureIndex = availableFurniture[UnityEngine.Random.Range(0, availableFurniture.Count)];
                  GameObject tempObj = CreateNewFurniture(furnitureIndex, rooms[i]);
                  // Re-draws while the prop's sprite is wider than the host's, removing each
                  // rejected ID; when one candidate remains it is used even if wider.
                  while (availableFurniture.Count > 1 && tempObj.GetComponent<SpriteRenderer>().sprite.bounds.size.x > rooms[i].GetComponent<OneRoomController>().furnitureInside[j].GetComponent<SpriteRenderer>().sprite.bounds.size.x)
                  {
                     // The rejected object was already created under this controller, so it is
                     // destroyed before trying another.
                     Destroy(tempObj);
                     availableFurniture.Remove(furnitureIndex);
                     furnitureIndex = availableFurniture[UnityEngine.Random.Range(0, availableFurniture.Count)];
                     tempObj = CreateNewFurniture(furnitureIndex, rooms[i]);
                  }
                  SetOnFurniturePos(tempObj, rooms[i].GetComponent<OneRoomController>().furnitureInside[j], furnitureData[furnitureID], sourceRoomScale);
               }
            }
         }
         // The player's treasure level scales the resource amount range and the tactic-drop filter
         // below.
         int lv = ReGameController.Instance.worldData.playerPoint.treasureLv;
         for (int j = 0; j < rooms[i].GetComponent<OneRoomController>().furnitureInside.Count; j++)//生成家具物品
         {
            int furnitureID = rooms[i].GetComponent<OneRoomController>().furnitureInside[j].GetComponent<Furniture>().furnitureID;
            float sourceRoomScale = rooms[i].GetComponent<OneRoomController>().furnitureInside[j].transform.localScale.x / tempRoomScale.x;
            if (furnitureData[furnitureID].randomAboveItemRate > 0)
            {
               // Writes back into the shared furnitureData entry, so any furniture with a positive
               // item rate gets at least one roll in this and later generations.
               furnitureData[furnitureID].randomAboveItemNum = Mathf.Max(1, furnitureData[furnitureID].randomAboveItemNum);//刷道具最少为一个
            }
            for (int k = 0; k < furnitureData[furnitureID].randomAboveItemNum; k++)
            {
               // Each roll succeeds independently; with rate 0.5, scene multiplier 0.8 and two
               // rolls, each roll has a 0.4 chance.
               if (UnityEngine.Random.Range(0f, 1f) < furnitureData[furnitureID].randomAboveItemRate * indoorSceneSetting.indoorItemRate)
               {
                  GameObject item = NGUITools.AddChild(gameObject, roomItemPrefab);
                  GetResource resource = null;
                  string spriteName = string.Empty;
                  // Non-equipment limits spawn a resource; the four equipment-type limits spawn a
                  // rarity box instead with no resource.
                  if (indoorSceneSetting.indoorItemTypeLimit != RewardTypeLimit.weapon && indoorSceneSetting.indoorItemTypeLimit != RewardTypeLimit.armor && indoorSceneSetting.indoorItemTypeLimit != RewardTypeLimit.decoration && indoorSceneSetting.indoorItemTypeLimit != RewardTypeLimit.equipment)
                  {
                     // Amount bounds grow with treasure level: at lv 2 the call receives 2 and
                     // 12.5.
                     resource = ReGameController.Instance.GetRandomResource(indoorSceneSetting.indoorItemTypeLimit, 1 + lv * 0.5f, 7.5f + lv * 2.5f);
                     spriteName = GetIndoorItemSpriteName(resource);
                  }
                  else
                  {
                     RewardTypeLimit itemLimit = indoorSceneSetting.indoorItemTypeLimit;
                     if (itemLimit == RewardTypeLimit.equipment)
                     {
                        // A general equipment limit becomes weapon, armor or decoration with equal
                        // chance.
                        switch (UnityEngine.Random.Range(0, 3))
                        {
                           case 0:
                              itemLimit = RewardTypeLimit.weapon;
                              break;
                           case 1:
                              itemLimit = RewardTypeLimit.armor;
                              break;
                           case 2:
                              itemLimit = RewardTypeLimit.decoration;
                              break;
                        }
                     }
                     // A single draw sets rarity: up to 0.05 gives level 2 (5%), up to 0.2 gives
                     // level 1 (15%), otherwise level 0 (80%).
                     float r = UnityEngine.Random.value;
                     if (r <= 0.05f)
                     {
                        spriteName = "传奇";
                        item.GetComponent<PickUp>().pickupData.equipRareLv = 2;
                     }
                     else if (r <= 0.2f)
                     {
                        spriteName = "稀有";
                        item.GetComponent<PickUp>().pickupData.equipRareLv = 1;
                     }
                     else
                     {
                        spriteName = "普通";
                        item.GetComponent<PickUp>().pickupData.equipRareLv = 0;
                     }
                     switch (itemLimit)
                     {
                        case RewardTypeLimit.weapon:
                           spriteName += "武器箱";
                           break;
                        case RewardTypeLimit.armor:
                           spriteName += "护甲箱";
                           break;
                        case RewardTypeLimit.decoration:
                           spriteName += "饰品箱";
                           break;
                     }
                     item.GetComponent<PickUp>().pickupData.itemLimit = itemLimit;
                  }
                  item.GetComponent<SpriteRenderer>().sprite = Resources.Load("Indoor/IndoorItem/" + spriteName, typeof(Sprite)) as Sprite;
                  // The collider matches the sprite and is lifted by half its height so the box
                  // spans from the object's origin upward; depth is a fixed 20.
                  item.GetComponent<BoxCollider>().size = new Vector3(item.GetComponent<SpriteRenderer>().sprite.bounds.size.x, item.GetComponent<SpriteRenderer>().sprite.bounds.size.y, 20);
                  item.GetComponent<BoxCollider>().center = new Vector3(0, 0.5f * item.GetComponent<SpriteRenderer>().sprite.bounds.size.y, 0);
                  SetOnFurniturePos(item, rooms[i].GetComponent<OneRoomController>().furnitureInside[j], furnitureData[furnitureID], sourceRoomScale);
                  item.GetComponent<PickUp>().resource = resource;
                  item.GetComponent<PickUp>().room = rooms[i];
                  item.GetComponent<SpriteRenderer>().flipX = UnityEngine.Random.Range(0, 2) == 1 ? true : false;
                  item.transform.localScale = Vector3.one * 1.4f;
               }
            }
            // Rare extra drops are rolled once per furniture that can hold items, and never in the
            // CheckVersion build.
            if (furnitureData[furnitureID].randomAboveItemRate > 0 && ReGameDataController.Instance.Version != Version.CheckVersion)//稀有道具刷新
            {
               if (UnityEngine.Random.value < 0.025f && ReGameDataController.Instance.reTextData.Count > 0)//随机记录
               {
                  GameObject randomText = NGUITools.AddChild(gameObject, AreaGameController.Instance.paperPrefab);
                  randomText.GetComponent<PickUp>().randomTextInfo = true;
                  SetOnFurniturePos(randomText, rooms[i].GetComponent<OneRoomController>().furnitureInside[j], furnitureData[furnitureID], sourceRoomScale);
               }
               // Each rare drop has its own chance and needs its building level at index 0, 6, 4,
               // 8 or 3 to be at least 0.
               if (UnityEngine.Random.value < 0.01f && ReGameController.Instance.worldData.campBuildingLv[0] >= 0)//随机初级战术
               {
                  List<string> hasNoTacticLv1 = new List<string>();
                  for (int l = 0; l < ReGameDataController.Instance.tacticDataBase.Count; l++)
                  {
                     // Counts tactics marked with the random-drop tag whose player level is at
                     // most half the treasure level; the bag spawns only if at least one
                     // qualifies.
                     if (ReGameDataController.Instance.tacticDataBase[l].upgrade.Contains("随机掉落") && RePlayer.Instance.PlayerData.GetTacticLv(ReGameDataController.Instance.tacticDataBase[l].name) <= lv * 0.5f)
                     {
                        hasNoTacticLv1.Add(ReGameDataController.Instance.tacticDataBase[l].name);
                     }
                  }
                  if (hasNoTacticLv1.Count > 0)
                  {
                     GameObject tactic = NGUITools.AddChild(gameObject, AreaGameController.Instance.tacticBagPrefab);
                     SetOnFurniturePos(tactic, rooms[i].GetComponent<OneRoomController>().furnitureInside[j], furnitureData[furnitureID], sourceRoomScale);
                  }
               }
               if (UnityEngine.Random.value < 0.02f && ReGameController.Instance.worldData.campBuildingLv[6] >= 0)//随机外交团牌子
               {
                  List<int> dipAll = new List<int>();
                  for (int l = 0; l < ReGameController.Instance.worldData.diplomacyForceData.Count; l++)
                  {
                     // Only locked diplomacy entries with index above 1 count toward allowing the
                     // card.
                     if (!ReGameController.Instance.worldData.diplomacyForceData[l].unlocked && l > 1)
                     {
                        dipAll.Add(l);
                     }
                  }
                  if (dipAll.Count > 0)
                  {
                     GameObject dipCard = NGUITools.AddChild(gameObject, AreaGameController.Instance.dipCardPrefab);
                     SetOnFurniturePos(dipCard, rooms[i].GetComponent<OneRoomController>().furnitureInside[j], furnitureData[furnitureID], sourceRoomScale);
                  }
               }
               if (UnityEngine.Random.value < 0.03f && ReGameController.Instance.worldData.campBuildingLv[4] >= 0)//随机赌券
               {
                  GameObject gambleTicket = NGUITools.AddChild(gameObject, AreaGameController.Instance.gambleTicketPrefab);
                  SetOnFurniturePos(gambleTicket, rooms[i].GetComponent<OneRoomController>().furnitureInside[j], furnitureData[furnitureID], sourceRoomScale);
               }
               if (UnityEngine.Random.value < 0.0125f && ReGameController.Instance.worldData.campBuildingLv[8] >= 0)//随机食谱
               {
                  GameObject foodRecipe = NGUITools.AddChild(gameObject, AreaGameController.Instance.foodRecipePrefab);
                  SetOnFurniturePos(foodRecipe, rooms[i].GetComponent<OneRoomController>().furnitureInside[j], furnitureData[furnitureID], sourceRoomScale);
               }
               if (UnityEngine.Random.value < 0.01f && ReGameController.Instance.worldData.campBuildingLv[3] >= 0)
               {
                  GameObject carRecipe = NGUITools.AddChild(gameObject, AreaGameController.Instance.carRecipePrefab);
                  SetOnFurniturePos(carRecipe, rooms[i].GetComponent<OneRoomController>().furnitureInside[j], furnitureData[furnitureID], sourceRoomScale);
               }
            }
         }
         // The first room never gets an enemy or neutral NPC.
         if (i > 0)
         {
            // The enemy roll is tried first; the neutral NPC is rolled only when it fails, so a
            // room gets at most one of them.
            if (UnityEngine.Random.Range(0f, 1f) < roomData[roomIDList[i]].EnemyRate * ReGameController.Instance.worldData.playerPoint.localPointSpeAdd.localSpeAddData[(int)LocalSpeAddDataType.humanRate] * ReGameController.Instance.worldData.playerPoint.localPointSpeAdd.localSpeAddData[(int)LocalSpeAddDataType.enemyRate] * (1 + indoorSceneSetting.enemyRateChange))//生成敌人
            {
               CreateRoomNPC(true, rooms[i], 0);
            }
            else if (UnityEngine.Random.Range(0f, 1f) < roomData[roomIDList[i]].NPCRate * ReGameController.Instance.worldData.playerPoint.localPointSpeAdd.localSpeAddData[(int)LocalSpeAddDataType.humanRate] * (1 + indoorSceneSetting.npcRateChange))//生成中立NPC
            {
               CreateRoomNPC(false, rooms[i], 0);
            }
         }
         // A room with assigned hostages skips the random hostage roll below.
         bool speHostage = false;
         for (int j = 0; j < indoorSceneData[indoorSceneSetting.indoorSceneID].roomSpeHostage.Count; j++)//生成指定宇航员
         {
            if (indoorSceneData[indoorSceneSetting.indoorSceneID].roomSpeHostage[j].RoomID == i)
            {
               speHostage = true;
               for (int k = 0; k < indoorSceneData[indoorSceneSetting.indoorSceneID].roomSpeHostage[j].HostageCount; k++)
               {
                  GameObject hostage = NGUITools.AddChild(gameObject, hostagePrefab);
                  // Spreads hostages evenly over local x -3 to 3 with integer division: 3 hostages
                  // give -3, 0, 3, and 4 give -3, -1, 1, 3; a single hostage stands at the center.
                  float hostageXPos = indoorSceneData[indoorSceneSetting.indoorSceneID].roomSpeHostage[j].HostageCount == 1 ? 0 : -3 + 6 * k / (indoorSceneData[indoorSceneSetting.indoorSceneID].roomSpeHostage[j].HostageCount - 1);
                  hostage.transform.localPosition = new Vector3(rooms[i].transform.localPosition.x + hostageXPos, -2.5f, -2.5f);
               }
            }
         }
         if (!speHostage && UnityEngine.Random.Range(0f, 1f) < roomData[roomIDList[i]].HostageRate * (1 + indoorSceneSetting.hostageRateChange))//生成宇航员
         {
            GameObject hostage = NGUITools.AddChild(gameObject, hostagePrefab);
            hostage.transform.localPosition = new Vector3(rooms[i].transform.localPosition.x + UnityEngine.Random.Range(-3f, 3f), -2.5f, -2.5f);
         }
         for (int j = 0; j < indoorSceneData[indoorSceneSetting.indoorSceneID].roomSpeEvent.Count; j++)//场景特殊固定事件生成
         {
            if (indoorSceneData[indoorSceneSetting.indoorSceneID].roomSpeEvent[j].RoomID == i)
            {
               GameObject roomEvent = NGUITools.AddChild(gameObject, indoorSceneData[indoorSceneSetting.indoorSceneID].roomSpeEvent[j].speEvent);
               roomEvent.transform.localPosition = rooms[i].transform.localPosition;
            }
         }
         // An empty bossEventName disables the boss event; otherwise it spawns in the room whose
         // index equals bossRoomID.
         if (indoorSceneData[indoorSceneSetting.indoorSceneID].bossEventName != string.Empty && i == indoorSceneData[indoorSceneSetting.indoorSceneID].bossRoomID)//场景Boss事件生成
         {
            GameObject bossEvent = NGUITools.AddChild(gameObject, Resources.Load("MainMissionPrefab/" + indoorSceneData[indoorSceneSetting.indoorSceneID].bossEventName) as GameObject);
            bossEvent.transform.localPosition = rooms[i].transform.localPosition;
         }
         if (roomData[roomIDList[i]].speEventPrefab != null)//房间特殊事件生成
         {
            GameObject speEvent = NGUITools.AddChild(gameObject, roomData[roomIDList[i]].speEventPrefab);
            speEvent.transform.localPosition = rooms[i].transform.localPosition;
         }
         // The scene's special NPC, if any, spawns only in the last room, slightly left of its
         // center.
         if (indoorSceneData[indoorSceneSetting.indoorSceneID].speNPC != null && i == roomNum - 1)//最后一个房间的特殊NPC
         {
            GameObject speNPC = NGUITools.AddChild(gameObject, indoorSceneData[indoorSceneSetting.indoorSceneID].speNPC);
            speNPC.transform.localPosition = new Vector3(rooms[i].transform.localPosition.x + UnityEngine.Random.Range(-1f, 0), -2.5f, -2.5f);
         }
      }
      // Black covers are added after all rooms, one past each end of the row.
      GameObject blackLeft = NGUITools.AddChild(gameObject, blackPrefab);
      blackLeft.transform.localScale = tempBlackScale;
      // Subtracting a vector with z 9.99 and adding one with z -9.99 both leave the covers 9.99
      // below the rooms' z.
      blackLeft.transform.localPosition = rooms[0].transform.localPosition - new Vector3(0.5f * (rooms[rooms.Length - 1].GetComponent<SpriteRenderer>().sprite.bounds.size.x * tempRoomScale.x + blackLeft.GetComponent<SpriteRenderer>().sprite.bounds.size.x * tempBlackScale.x), 0, 9.99f);
      GameObject blackRight = NGUITools.AddChild(gameObject, blackPrefab);
      blackRight.transform.localScale = tempBlackScale;
      blackRight.transform.localPosition = rooms[rooms.Length - 1].transform.localPosition + new Vector3(0.5f * (rooms[rooms.Length - 1].GetComponent<SpriteRenderer>().sprite.bounds.size.x * tempRoomScale.x + blackRight.GetComponent<SpriteRenderer>().sprite.bounds.size.x * tempBlackScale.x), 0, -9.99f);
   }
   /// <summary>
   /// 室内房间物品获取文件名
   /// </summary>
   private string GetIndoorItemSpriteName(GetResource resource)
   {//资源获取一般都是10 20 30这三个中间值
      // Numeric suffixes come from the amount divided by 10 and rounded; for example 24 becomes
      // level 2.
      string spreName = string.Empty;
      // IDs below 50 are resource types; larger IDs map to medicine entries.
      if (resource.sourceID < 50)
      {
         switch (resource.sourceID)
         {
            case 0://普通资源
               // Money and supply levels clamp to 0..3 and only levels 1 and 2 get a random
               // variant suffix, e.g. amount 24 gives indoormoney2_ followed by 0 to 4.
               int surceResourceLevel = Mathf.Clamp(Mathf.RoundToInt(resource.num / 10f), 0, 3);
               spreName = "indoormoney" + surceResourceLevel;
               if (surceResourceLevel == 1 || surceResourceLevel == 2)
               {
                  spreName += "_" + UnityEngine.Random.Range(0, 5);
               }
               break;
            case 1:
               int game = Mathf.Clamp(Mathf.RoundToInt(resource.num / 10f), 0, 3);
               spreName = "indoorsupply" + game;
               if (game == 1 || game == 2)
               {
                  spreName += "_" + UnityEngine.Random.Range(0, 12);
               }
               break;
            case 2:
               // The remaining resource types clamp to 1..3 with no variants; an ID below 50 that
               // is not listed returns an empty name.
               spreName = "indooroil" + Mathf.Clamp(Mathf.RoundToInt(resource.num / 10f), 1, 3);
               break;
            case 10:
               spreName = "indoorstone" + Mathf.Clamp(Mathf.RoundToInt(resource.num / 10f), 1, 3);
               break;
            case 11:
               spreName = "indoorwood" + Mathf.Clamp(Mathf.RoundToInt(resource.num / 10f), 1, 3);
               break;
            case 12:
               spreName = "indoormetal" + Mathf.Clamp(Mathf.RoundToInt(resource.num / 10f), 1, 3);
               break;
            case 13:
               spreName = "indoorelec" + Mathf.Clamp(Mathf.RoundToInt(resource.num / 10f), 1, 3);
               break;
         }
      }
      else//药品
      {
         // Medicine index is the ID minus 50, e.g. ID 53 uses entry 3.
         spreName = "Med/" + ReGameDataController.Instance.reMedicineData[resource.sourceID - 50].name;
      }
      return spreName;
   }
   /// <summary>
   /// 将物品放置在指定家具上
   /// </summary>
   private void SetOnFurniturePos(GameObject newObj, GameObject targetFurniture, FurnitureData furnitureData,float scaleTemp)
   {
      // Picks one of the furniture's placement boxes at random; the furniture data must have at
      // least one box.
      int rPos = UnityEngine.Random.Range(0, furnitureData.randomPosBoxes.Count);
      // Including the box center through Min and Max keeps the random range non-empty even when
      // the object is wider than the box.
      float rPosCenter = (furnitureData.randomPosBoxes[rPos].minXPos + furnitureData.randomPosBoxes[rPos].maxXPos) * 0.5f;
      // The offset is mirrored when the host furniture is flipped, placed at the box's scaled
      // height, and put slightly in front of the host in z.
      newObj.transform.localPosition = targetFurniture.transform.localPosition + new Vector3(UnityEngine.Random.Range(Mathf.Min(rPosCenter, furnitureData.randomPosBoxes[rPos].minXPos * scaleTemp + 0.5f * newObj.GetComponent<SpriteRenderer>().sprite.bounds.size.x), Mathf.Max(rPosCenter, furnitureData.randomPosBoxes[rPos].maxXPos * scaleTemp - 0.5f * newObj.GetComponent<SpriteRenderer>().sprite.bounds.size.x)) * (targetFurniture.GetComponent<SpriteRenderer>().flipX ? -1 : 1), furnitureData.randomPosBoxes[rPos].yPos * scaleTemp, -0.02f);
   }
   /// <summary>
   /// 新建一个家具
   /// </summary>
   private GameObject CreateNewFurniture(int furnitureID, GameObject room)
   {
      SpeFurnitureSkin skin = null;
      // The first skin whose localized indoor name equals indoorSceneName is used; otherwise the
      // base data applies.
      for (int i = 0; i < furnitureData[furnitureID].speFurnitureSkin.Count; i++)
      {
         if (LTLocalization.GetText(furnitureData[furnitureID].speFurnitureSkin[i].indoorName) == indoorSceneName)
         {
            skin = furnitureData[furnitureID].speFurnitureSkin[i];
            break;
         }
      }
      GameObject newObj = NGUITools.AddChild(gameObject, furniturePrefab);
      // The name is the furniture ID string; GenerateRoom's repeat counting depends on this.
      newObj.name = furnitureID.ToString();
      // A skin replaces the base sprite name, and a random suffix is added only when
      // InitFurnitureNum found numbered variants.
      newObj.GetComponent<SpriteRenderer>().sprite = Resources.Load("Indoor/Furniture/" + (skin == null ? furnitureData[furnitureID].furnitureName : skin.skinName) + ((furnitureData[furnitureID].randomSpriteNum > 0) ? UnityEngine.Random.Range(0, furnitureData[furnitureID].randomSpriteNum).ToString() : string.Empty), typeof(Sprite)) as Sprite;
      newObj.transform.localPosition = new Vector3(newObj.transform.localPosition.x, newObj.transform.localPosition.y, depthLevel[furnitureData[furnitureID].depth >= 666 ? furnitureData[furnitureID].depth - 666 : furnitureData[furnitureID].depth]);
      // Scalable furniture gets a random size factor from 0.85 to 1.05 before the room scale is
      // multiplied in.
      if (furnitureData[furnitureID].canScale)
      {
         newObj.transform.localScale = Vector3.one * UnityEngine.Random.Range(0.85f, 1.05f);
      }
      newObj.transform.localScale *= tempRoomScale.x;
      if (!furnitureData[furnitureID].noFlip)
      {
         newObj.GetComponent<SpriteRenderer>().flipX = UnityEngine.Random.Range(0, 2) == 1 ? true : false;
      }
      newObj.GetComponent<Furniture>().furnitureID = furnitureID;
      // A room-level item limit overrides the furniture's own click rewards only when the
      // furniture opts in and the limit is not noLimit.
      if (furnitureData[furnitureID].clickGetItemObeyRoomLimit && indoorSceneSetting.indoorItemTypeLimit != RewardTypeLimit.noLimit)
      {
         newObj.GetComponent<Furniture>().clickGetItem = new RewardTypeLimit[] { indoorSceneSetting.indoorItemTypeLimit };
      }
      else
      {
         if (skin != null)
         {
            // Cloning gives each furniture object its own array instead of sharing the table's.
            newObj.GetComponent<Furniture>().clickGetItem = (RewardTypeLimit[])skin.clickGetItemType.Clone();
         }
         else
         {
            newObj.GetComponent<Furniture>().clickGetItem = (RewardTypeLimit[])furnitureData[furnitureID].clickGetItemType.Clone();
         }
      }
      // The skin's change is used only when non-zero: data 0.2 with skin 0 gives 1.2, and skin 0.5
      // gives 1.5.
      newObj.GetComponent<Furniture>().clickValueRate = 1 + (skin == null || skin.clickValueRateChange == 0 ? furnitureData[furnitureID].clickValueRateChange : skin.clickValueRateChange);
      newObj.GetComponent<Furniture>().clickSound = furnitureData[furnitureID].clickSound;
      newObj.GetComponent<Furniture>().scaryFurniture = furnitureData[furnitureID].scaryFurniture;
      newObj.GetComponent<Furniture>().roomBelong = room;
      // Only event furniture displays a translated name; others keep the raw name.
      newObj.GetComponent<EventPointData>().nowEventData.eventName = IsEventFurniture(furnitureData[furnitureID])?LTLocalization.GetText(furnitureData[furnitureID].furnitureName):furnitureData[furnitureID].furnitureName;
      if (furnitureData[furnitureID].furnitureDescribe.Length > 0)
      {
         newObj.GetComponent<EventPointData>().nowEventData.baseDescribe[0] = furnitureData[furnitureID].furnitureDescribe[UnityEngine.Random.Range(0, furnitureData[furnitureID].furnitureDescribe.Length)];
      }
      // Each furniture gets its own copy of the choice array; the generators below replace it
      // entirely for their types.
      newObj.GetComponent<EventPointData>().nowEventData.eventChoices = (EventChoice[])furnitureData[furnitureID].eventChoices.Clone();
      if(furnitureData[furnitureID].GodRelated)
      {
         newObj.GetComponent<EventPointData>().GodRelated = true;
         newObj.GetComponent<EventPointData>().GodID = UnityEngine.Random.Range(0, ReGameController.Instance.godData.Count);
      }
      // At most one generator runs, checked in the order book, experiment, console, machine tool.
      if (furnitureData[furnitureID].GenerateBook)
      {
         GenerateBookChoice(newObj.GetComponent<EventPointData>().nowEventData);
      }
      else if (furnitureData[furnitureID].GenerateExperiment)
      {
         GenerateExperimentChoice(newObj.GetComponent<EventPointData>().nowEventData);
      }
      else if (furnitureData[furnitureID].GenerateConsoleDesk)
      {
         GenerateConsoleDeskChoice(newObj.GetComponent<EventPointData>().nowEventData);
      }
      else if (furnitureData[furnitureID].GenerateMachineTool)
      {
         GenerateMachineToolChoice(newObj.GetComponent<EventPointData>().nowEventData);
      }
      newObj.GetComponent<EventPointData>().ManageChoiceSuccessRate(newObj.GetComponent<EventPointData>().nowEventData.eventChoices);
      // Furniture without choices becomes either an inert decoration or a clickable pickup.
      if (newObj.GetComponent<EventPointData>().nowEventData.eventChoices.Length == 0)
      {
         // It is a decoration when it has no click items, or when hideClickGetItemRate is positive
         // and the roll exceeds it; rate 0.3 makes it a decoration 70% of the time.
         if (furnitureData[furnitureID].clickGetItemType.Length == 0 || (furnitureData[furnitureID].hideClickGetItemRate > 0 && UnityEngine.Random.value > furnitureData[furnitureID].hideClickGetItemRate))
         {
            newObj.tag = "Decoration";
            Destroy(newObj.GetComponent<Collider>());
            Destroy(newObj.GetComponent<EventPointData>().eventIcon);
         }
         else
         {
            newObj.tag = "PickUp";
            newObj.GetComponent<BoxCollider>().size = new Vector3(newObj.GetComponent<SpriteRenderer>().sprite.bounds.size.x, newObj.GetComponent<SpriteRenderer>().sprite.bounds.size.y, 20);
            newObj.GetComponent<BoxCollider>().center = new Vector3(0, 0.5f * newObj.GetComponent<SpriteRenderer>().sprite.bounds.size.y, 0);
         }
      }
      newObj.GetComponent<EventPointData>().nowEventData.meetSound = furnitureData[furnitureID].meetSound;
      newObj.GetComponent<EventPointData>().nowEventData.forceStop = furnitureData[furnitureID].forceStop;
      // Glow-capable furniture gets a glow half the time.
      if (furnitureData[furnitureID].haveLightGlow && UnityEngine.Random.Range(0, 2) == 0)
      {
         // The glow is a child of the furniture, so its offsets are divided by the furniture's
         // scale to keep them fixed in world units.
         GameObject glow=NGUITools.AddChild(newObj, lightGlow);
         // For this one furniture name the glow hangs below it by the sprite height; others center
         // it.
         if (furnitureData[furnitureID].furnitureName == "吊灯")
         {
            glow.transform.localPosition = new Vector3(0, -newObj.GetComponent<SpriteRenderer>().sprite.bounds.size.y / newObj.transform.localScale.x, -9 / newObj.transform.localScale.x);
         }
         else
         {
            glow.transform.localPosition = new Vector3(0, 0, -9 / newObj.transform.localScale.x);
         }
      }
      return newObj;
   }
   /// <summary>
   /// 生成器械选项
   /// </summary>
   public void GenerateMachineToolChoice(EventDescribeAndChoiceData target)
   {
      List<int> availableStrength = new List<int>(new int[] { 0, 1, 2, 3, 4, 5, 6, 7, 8 });
      List<int> choiceAttri = new List<int>() { 1, 3, 4 };
      // Range(2, 5) gives 2, 3 or 4 choices, which the clamp leaves unchanged.
      target.eventChoices = new EventChoice[Mathf.Clamp(UnityEngine.Random.Range(2, 5), 1, 4)];
      for (int i = 0; i < target.eventChoices.Length; i++)
      {
         target.eventChoices[i] = new EventChoice();
         int type = availableStrength[UnityEngine.Random.Range(0, availableStrength.Count)];
         // Removing each drawn type keeps the choices distinct.
         availableStrength.Remove(type);
         target.eventChoices[i].choiceText = LTLocalization.GetText(GlobalData.MachineToolName[type]);
         target.eventChoices[i].callSpeFuc = "StartMachineTool";
         target.eventChoices[i].callSpeFucParam = type.ToString();
         target.eventChoices[i].effectAttri = choiceAttri[UnityEngine.Random.Range(0, choiceAttri.Count)];
         // Difficulty is drawn from enum values 1 through 4.
         target.eventChoices[i].hardLevel = (EventChoiceHardLevel)UnityEngine.Random.Range(1, 5);
         target.eventChoices[i].endEventType = EndEventType.EndEvent;
         target.eventChoices[i].soundClip = Resources.Load("Sound/MachineBig") as AudioClip;
      }
   }
   /// <summary>
   /// 生成读书选项
   /// </summary>
   public void GenerateBookChoice(EventDescribeAndChoiceData target)
   {
      // Always four choices: one good, one normal and one bad book plus one more from a random
      // category.
      target.eventChoices = new EventChoice[4];
      List<string> availableBook = new List<string>();
      availableBook.Add(ReGameDataController.Instance.reGoodBookData[UnityEngine.Random.Range(0, ReGameDataController.Instance.reGoodBookData.Count)]);
      availableBook.Add(ReGameDataController.Instance.reNormalBookData[UnityEngine.Random.Range(0, ReGameDataController.Instance.reNormalBookData.Count)]);
      availableBook.Add(ReGameDataController.Instance.reBadBookData[UnityEngine.Random.Range(0, ReGameDataController.Instance.reBadBookData.Count)]);
      List<string> otherAvailableBook= new List<string>();
      switch(UnityEngine.Random.Range(0,3))
      {
         case 0:
            otherAvailableBook = ReGameDataController.Instance.reGoodBookData;
            break;
         case 1:
            otherAvailableBook = ReGameDataController.Instance.reNormalBookData;
            break;
         case 2:
            otherAvailableBook = ReGameDataController.Instance.reBadBookData;
            break;
      }
      string otherBook= otherAvailableBook[UnityEngine.Random.Range(0, otherAvailableBook.Count)];
      // Re-draws the extra book until it differs from the three already picked.
      while (availableBook.Contains(otherBook))
      {
         otherBook = otherAvailableBook[UnityEngine.Random.Range(0, otherAvailableBook.Count)];
      }
      availableBook.Add(otherBook);
      // Drawing without replacement shuffles the four books into the choice slots.
      for (int i = 0; i < 4; i++)
      {
         string book = availableBook[UnityEngine.Random.Range(0, availableBook.Count)];
         availableBook.Remove(book);
         target.eventChoices[i] = new EventChoice();
         target.eventChoices[i].choiceText = LTLocalization.GetText(book);
         target.eventChoices[i].callSpeFuc = "ReadBook";
         target.eventChoices[i].callSpeFucParam = book;
         target.eventChoices[i].soundClip = Resources.Load("Sound/Book") as AudioClip;
      }
   }
   /// <summary>
   /// 生成实验选项
   /// </summary>
   public void GenerateExperimentChoice(EventDescribeAndChoiceData target)
   {
      List<int> availableStrength = new List<int>(new int[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 });
      List<int> choiceAttri = new List<int>() { 2,3,5};
      // Range(3, 6) gives 3, 4 or 5, then the clamp caps at 4, so 4 choices occur twice as often
      // as 3.
      target.eventChoices = new EventChoice[Mathf.Clamp(UnityEngine.Random.Range(3, 6), 1, 4)];
      for (int i = 0; i < target.eventChoices.Length; i++)
      {
         target.eventChoices[i] = new EventChoice();
         int type = availableStrength[UnityEngine.Random.Range(0, availableStrength.Count)];
         availableStrength.Remove(type);
         target.eventChoices[i].choiceText = LTLocalization.GetText(GlobalData.ExperimentName[type]);
         target.eventChoices[i].callSpeFuc = "StartExperiment";
         target.eventChoices[i].callSpeFucParam = type.ToString();
         target.eventChoices[i].effectAttri = choiceAttri[UnityEngine.Random.Range(0, choiceAttri.Count)];
         // Difficulty is drawn from enum values 1 through 3.
         target.eventChoices[i].hardLevel = (EventChoiceHardLevel)UnityEngine.Random.Range(1, 4);
         target.eventChoices[i].endEventType = EndEventType.EndEvent;
         target.eventChoices[i].soundClip = Resources.Load("Sound/Experiment") as AudioClip;
      }
   }
   /// <summary>
   /// 生成电脑选项
   /// </summary>
   public void GenerateConsoleDeskChoice(EventDescribeAndChoiceData target)
   {
      List<int> availableStrength = new List<int>(new int[] { 0, 1, 2, 3, 4, 5, 6, 7 });
      // Always four distinct console programs out of eight.
      target.eventChoices = new EventChoice[4];
      for (int i = 0; i < target.eventChoices.Length; i++)
      {
         target.eventChoices[i] = new EventChoice();
         int type = availableStrength[UnityEngine.Random.Range(0, availableStrength.Count)];
         availableStrength.Remove(type);
         target.eventChoices[i].choiceText = LTLocalization.GetText(GlobalData.ConsoleName[type]);
         target.eventChoices[i].callSpeFuc = "StartConsole";
         target.eventChoices[i].callSpeFucParam = type.ToString();
         target.eventChoices[i].endEventType = EndEventType.EndEvent;
         target.eventChoices[i].soundClip = Resources.Load("Sound/Radar") as AudioClip;
         target.eventChoices[i].simpleTimeBar = true;
      }
   }
   /// <summary>
   /// 生成房间敌我NPC
   /// </summary>
   void CreateRoomNPC(bool isEnemy, GameObject room, int NPCID)
   {
      GameObject roomNPC = null;
      float yPos = 0;
      if (isEnemy)
      {
         // NPCID indexes the prefab table; the calls in GenerateRoom always pass 0.
         roomNPC = AreaGameController.Instance.enemyPrefabData[NPCID].eventPrefab;
         yPos = AreaGameController.Instance.enemyPrefabData[NPCID].yPos;
      }
      else
      {
         roomNPC = AreaGameController.Instance.NPCPrefabData[NPCID].eventPrefab;
         yPos = AreaGameController.Instance.NPCPrefabData[NPCID].yPos;
      }
      // A missing prefab means nothing spawns.
      if (roomNPC != null)
      {
         GameObject newNPC = NGUITools.AddChild(gameObject, roomNPC);
         // The NPC stands slightly left of the room center; its y value is also used for z.
         newNPC.transform.localPosition = new Vector3(room.transform.localPosition.x + UnityEngine.Random.Range(-1.5f, -1f), yPos, yPos);
         if (newNPC.GetComponent<NpcArmy>() != null)
         {
            // Limits how far the spawned army moves.
            newNPC.GetComponent<NpcArmy>().heroMoveRange = 1.5f;
         }
      }
   }
   /// <summary>
   /// 打乱房间内家具顺序后按深度分组排布
   /// </summary>
   private void SortFurniture(List<GameObject> furnitureInside, Vector3 roomPos)
   {
      List<GameObject> furnitureDepth0 = new List<GameObject>();
      List<GameObject> furnitureDepth1 = new List<GameObject>();
      List<GameObject> furnitureDepth2 = new List<GameObject>();
      List<GameObject> furnitureDepth3 = new List<GameObject>();
      List<GameObject> furnitureDepth4 = new List<GameObject>();
      // Shuffles by swapping each position with a random one, so equal-depth furniture lands in
      // random left-to-right order.
      for (int i = 0; i < furnitureInside.Count; i++)
      {
         int ran = UnityEngine.Random.Range(0, furnitureInside.Count);
         GameObject tempObj = furnitureInside[ran];
         furnitureInside[ran] = furnitureInside[i];
         furnitureInside[i] = tempObj;
      }
      for (int j = 0; j < furnitureInside.Count; j++)
      {
         // Groups by exact z equality with depthLevel, which CreateNewFurniture assigned; z
         // matching none of the first four goes to the last group.
         if (furnitureInside[j].transform.localPosition.z == depthLevel[0])
         {
            furnitureDepth0.Add(furnitureInside[j]);
         }
         else if (furnitureInside[j].transform.localPosition.z == depthLevel[1])
         {
            furnitureDepth1.Add(furnitureInside[j]);
         }
         else if (furnitureInside[j].transform.localPosition.z == depthLevel[2])
         {
            furnitureDepth2.Add(furnitureInside[j]);
         }
         else if (furnitureInside[j].transform.localPosition.z == depthLevel[3])
         {
            furnitureDepth3.Add(furnitureInside[j]);
         }
         else
         {
            furnitureDepth4.Add(furnitureInside[j]);
         }
      }
      SortFurnitureOneDepth(furnitureDepth0, roomPos);
      SortFurnitureOneDepth(furnitureDepth1, roomPos);
      SortFurnitureOneDepth(furnitureDepth2, roomPos);
      SortFurnitureOneDepth(furnitureDepth3, roomPos);
      SortFurnitureOneDepth(furnitureDepth4, roomPos);
   }
   /// <summary>
   /// 整理好同一深度的家具
   /// </summary>
   private void SortFurnitureOneDepth(List<GameObject> furnitureOneDepth, Vector3 roomPos)
   {
      // Empty depth groups are skipped.
      if (furnitureOneDepth.Count == 0)
      {
         return;
      }
      // Each piece gets a slot of the x range proportional to its width. With range -4..4 and
      // widths 1 and 3, the slots are -4..-2 and -2..4.
      float xPosLength = furnitureRandomXPos[1] - furnitureRandomXPos[0];
      float totalLength = 0;
      for (int i = 0; i < furnitureOneDepth.Count; i++)
      {
         totalLength += furnitureOneDepth[i].GetComponent<SpriteRenderer>().sprite.bounds.size.x;
      }
      float[] thisXPos = new float[furnitureOneDepth.Count];
      for (int i = 0; i < furnitureOneDepth.Count; i++)
      {
         if (i == 0)
         {
            thisXPos[0] = furnitureRandomXPos[0];
         }
         else
         {
            thisXPos[i] = thisXPos[i - 1] + xPosLength * furnitureOneDepth[i - 1].GetComponent<SpriteRenderer>().sprite.bounds.size.x / totalLength;
         }
         int furnitureID = furnitureOneDepth[i].GetComponent<Furniture>().furnitureID;
         // The table's y range is in hundredths, so 250 becomes 2.5.
         float yPos = UnityEngine.Random.Range(furnitureData[furnitureID].randomYPos[0], furnitureData[furnitureID].randomYPos[1]) / 100f;
         // When the pieces fill the range, each sits at its slot center; otherwise it is placed
         // randomly within its slot. The first piece in the example above lands between -3.5 and
         // -2.5.
         if (totalLength >= xPosLength)
         {
            furnitureOneDepth[i].transform.localPosition = roomPos + new Vector3(Mathf.Clamp(thisXPos[i] + 0.5f * xPosLength * furnitureOneDepth[i].GetComponent<SpriteRenderer>().sprite.bounds.size.x / totalLength, furnitureRandomXPos[0] + 0.5f * furnitureOneDepth[i].GetComponent<SpriteRenderer>().sprite.bounds.size.x, furnitureRandomXPos[1] - 0.5f * furnitureOneDepth[i].GetComponent<SpriteRenderer>().sprite.bounds.size.x), yPos, furnitureOneDepth[i].transform.localPosition.z);
         }
         else
         {
            float tempXStart = thisXPos[i] + 0.5f * furnitureOneDepth[i].GetComponent<SpriteRenderer>().sprite.bounds.size.x;
            float tempXEnd = thisXPos[i] + xPosLength * furnitureOneDepth[i].GetComponent<SpriteRenderer>().sprite.bounds.size.x / totalLength - 0.5f * furnitureOneDepth[i].GetComponent<SpriteRenderer>().sprite.bounds.size.x;
            // The final x is clamped so the whole sprite stays inside the x range; positions are
            // relative to the room.
            furnitureOneDepth[i].transform.localPosition = roomPos + new Vector3(Mathf.Clamp(UnityEngine.Random.Range(tempXStart, tempXEnd), furnitureRandomXPos[0] + 0.5f * furnitureOneDepth[i].GetComponent<SpriteRenderer>().sprite.bounds.size.x, furnitureRandomXPos[1] - 0.5f * furnitureOneDepth[i].GetComponent<SpriteRenderer>().sprite.bounds.size.x), yPos, furnitureOneDepth[i].transform.localPosition.z);
         }
      }
   }
   void OnDisable()
   {
      // Resets the controller and destroys every child, which includes all rooms, furniture, items
      // and NPCs spawned by GenerateRoom; Destroy takes effect at the end of the frame.
      transform.localPosition = Vector3.zero;
      foreach (Transform child in transform)
      {
         Destroy(child.gameObject);
      }
   }
}
