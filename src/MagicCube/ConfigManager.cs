/*
 * Loads game configuration tables from JSON text assets into typed lists and answers lookups over
 * them. Load sends each asset's text through loadConfigJSON, which builds one object per JSON
 * child and fills only the fields marked with ConfigDataAttribute. The getters then scan the lists
 * in order, so Load has to run first; until then every list is empty and lookups return null, 0 or
 * the fallback values. The level helpers use the levels list in two ways: by row position and by
 * each row's level field. loadConfigXML is a static parser that reads the same kind of objects
 * from an XML document rooted at a "data" element.
 */
using UnityEngine;
using System.Xml;
using System.Reflection;
using System;
using System.Collections.Generic;
using SimpleJSON;
using MagicCube.Data;
using MagicCube.Common;
using MoreMountains.Tools;
namespace MagicCube
{
	public class ConfigManager : PersistentSingleton<ConfigManager>
    {
		public TextAsset taskData;
        public TextAsset cubeItemData;
        public TextAsset levelData;
        public TextAsset achievementData;
        public TextAsset dailyTasksData;
        public TextAsset luckPrizeData;
        public TextAsset dailyTasksCfgData;

		public List<Task> tasks = new List<Task>();
		public List<CubeItem> cubeItems = new List<CubeItem>();
        public List<LevelCfg> levels = new List<LevelCfg>();
        public List<AchievementCfg> achievements = new List<AchievementCfg>();
        public List<DailyTask> dailyTasks = new List<DailyTask>();
		public List<LuckPrize> luckPrizes = new List<LuckPrize> ();
        public List<DailyTasksCfg> dailyTasksCfgs = new List<DailyTasksCfg>();
        		
		/// <summary>
		/// Each call passes the current list in, so rows are appended; calling Load a second time
		/// doubles every table. Reading .text on an unassigned asset throws before the later tables
		/// load.
		/// </summary>
		public void Load(){
			tasks = loadConfigJSON<Task>(tasks, taskData.text);
			cubeItems = loadConfigJSON<CubeItem>(cubeItems, cubeItemData.text);
            levels = loadConfigJSON<LevelCfg>(levels, levelData.text);
            achievements = loadConfigJSON<AchievementCfg>(achievements, achievementData.text);
            dailyTasks = loadConfigJSON<DailyTask>(dailyTasks, dailyTasksData.text);
            luckPrizes = loadConfigJSON<LuckPrize>(luckPrizes, luckPrizeData.text);
            dailyTasksCfgs = loadConfigJSON<DailyTasksCfg>(dailyTasksCfgs, dailyTasksCfgData.text);
        }
        public int getMaxLevel()
        {
            // The maximum level is the row count, which holds only when there is one row per
            // level.
            return levels.Count;
        }
        /// <summary>
        /// 获取历史经验
        /// </summary>
        /// <returns></returns>
        public int getTotalExp(int level)
        {
            // Sums requireExp over the first `level` rows by position, not by their level field.
            // For example, with rows needing 100, 200 and 300, level 2 gives 300. Level 0 or less
            // gives 0, and a level above the row count throws ArgumentOutOfRangeException.
            int exp = 0;
            for (int i = 0; i < level; i++)
            {
                exp += levels[i].requireExp;
            }
            return exp;
        }
        /// <summary>
        /// 获取更新任务的时间间隔
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        public int getUpdateTaskTime(int level)
        {
            // Matches on the row's level field and returns the first hit. When no row matches, the
            // interval falls back to 120.
            for (int i = 0; i < levels.Count; i++)
            {
                if (levels[i].level == level)
                {
                    return levels[i].updateTaskTime;
                }
            }
            return 120;
        }
        /// <summary>
        /// 获取升级需要的经验
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        public int getMaxExp(int level)
        {
            // Returns 0 when no row has this level, for example one above the last configured
            // level.
            for (int i = 0; i < levels.Count; i++)
            {
                if (levels[i].level == level)
                {
                    return levels[i].requireExp;
                }
            }
            return 0;
        }
		/// <summary>
		/// Returns the first task with this id, or null when there is none.
		/// </summary>
		public Task getTaskByID(int id){
			for (int i = 0; i < tasks.Count; i++) {
				if(tasks[i].id == id){
					return tasks[i];
				}
			}
		
			return null;
		}

        public CubeItem getCubeItemByID(int id)
        {
            for (int i = 0; i < cubeItems.Count; i++)
            {
                if (cubeItems[i].id == id)
                {
                    return cubeItems[i];
                }
            }

            return null;
        }

        public DailyTask getDailyTaskByIndex(int index)
        {
            DailyTask task = null;
            // Clamps an out-of-range index instead of failing. With 4 tasks, index -3 reads row 0
            // and index 10 reads row 3. The result is null only when the list is empty.
            if (dailyTasks != null&&dailyTasks.Count>0)
            {
                if(index<0)
                {
                    index = 0;
                }
                if (index > dailyTasks.Count-1)
                {
                    index = dailyTasks.Count-1;
                }
                task = dailyTasks[index];
            }
            return task;
        }

        public DailyTask getDailyTaskByID(int id)
        {
            DailyTask task = null;
            if (dailyTasks != null && dailyTasks.Count > 0)
            {
                for (int i = 0; i < dailyTasks.Count; i++)
                {
                    if (dailyTasks[i].id == id)
                    {
                        task =  dailyTasks[i];
                        break;
                    }
                }
            }
            return task;
        }
		public LuckPrize getLuckPrizeByIndex(int index)
        {
			LuckPrize luckPrize = null;
			// Uses the same clamping as getDailyTaskByIndex, so any index maps to a prize once the
			// list is non-empty.
			if (luckPrizes != null&& luckPrizes.Count>0)
            {
                if (index < 0)
                {
                    index = 0;
                }
                if (index > luckPrizes.Count-1)
                {
					index = luckPrizes.Count-1;
                }
				luckPrize = luckPrizes[index];
            }
			return luckPrize;
        }



        public DailyTasksCfg getDailyCfgByDay(int day)
        {
            DailyTasksCfg cfg = null;
            if (dailyTasksCfgs != null && dailyTasksCfgs.Count > 0)
            {
                for (int i = 0; i < dailyTasksCfgs.Count; i++)
                {
                    // The first row whose day matches wins, and null means no row is configured
                    // for that day.
                    if (dailyTasksCfgs[i].day == day)
                    {
                        cfg = dailyTasksCfgs[i];
                        break;
                    }
                }
            }
            return cfg;
        }







        /// <summary>
        /// Creates one T per child of the parsed JSON root. For each public field carrying
        /// ConfigDataAttribute, it reads the child value with the field's name as a string and
        /// hands it to setAttributeValue, which converts the value. Fields without the attribute
        /// keep their defaults.
        /// </summary>
        private List<T> loadConfigJSON<T>(List<T> list, string json) where T : ConfigObject
        {
            if (list == null)
            {
                list = new List<T>();
            }
            JSONNode root = JSON.Parse(json);
			for (int i = 0; i < root.Count; i++)
            {
				JSONNode child = root[i];
				
				T item = Activator.CreateInstance<T>();
                Type type = item.GetType();

                // GetFields with no arguments returns public fields only, so private fields are
                // never filled even when they carry the attribute.
                FieldInfo[] publicFields = type.GetFields();
                foreach (FieldInfo field in publicFields)
                {
                    object[] attributes = field.GetCustomAttributes(typeof(ConfigDataAttribute), false);
                    if (attributes!=null&& attributes.Length>0)
                    {
                        item.setAttributeValue(field.Name, (string)child[field.Name]);
                    }
                }
                list.Add(item);
            }
            return list;
        }
		/// <summary>
		/// Each child element of &lt;data&gt; becomes one entry, and each child element of that
		/// entry is passed to setAttributeValue by its tag name. Unlike the JSON path, no attribute
		/// filter is applied.
		/// </summary>
		public static List<T> loadConfigXML<T>(List<T> list, string xml) where T:ConfigObject
        {
			XmlDocument xmlDoc = new XmlDocument();
			// With a null resolver, the document loads without fetching any external resources it
			// references.
			xmlDoc.XmlResolver = null;
			xmlDoc.LoadXml(xml);
			XmlNodeList items = xmlDoc.SelectSingleNode("data").ChildNodes;
			//遍历每个item
			foreach(XmlElement item in items){
				T entry = Activator.CreateInstance<T>();
				XmlNodeList fieldNodes = item.ChildNodes;
				foreach (XmlElement fNode in fieldNodes) {
					entry.setAttributeValue(fNode.Name,fNode.InnerText);
				}
				list.Add(entry);
			}
			return list;
        }
	}
}
