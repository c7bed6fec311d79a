/*
 * Caches gem definitions read once from a JSON resource into a static id-keyed map. GetData and
 * IsMaxGem only read that map, so LoadData must run before them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace InterMsg
{
    public class InterGemDef
    {	
		public int id;
		public int type;
		public string name;
		public int level;
		public int next_id;
		public int exp;
		public int give_exp;
		
		
		public int attmin;
		public int attmax;
		public int acmin;
		public int acmax;
		public int macmin;
		public int macmax;
		public int hp;
		
		private static bool isLoaded = false;
		public static bool IsLoaded
		{
			get{return isLoaded;}
		}
		
		private static Dictionary<int, InterGemDef> dataMap = new Dictionary<int, InterGemDef>();
		
		/// <summary>
		/// A gem whose next_id is 0 or less has no higher level; an unknown id gives false.
		/// </summary>
		public static bool IsMaxGem(int typeId)
		{
			InterGemDef gem = GetData(typeId);
			if(gem != null)
				return gem.next_id <= 0;
			return false;
		}
		
		/// <summary>
		/// Duplicate ids are ignored, so the first entry read wins.
		/// </summary>
		private static void AddData(InterGemDef gemData)
		{
			if(!dataMap.ContainsKey(gemData.id))
			{
				dataMap.Add(gemData.id, gemData);
			}
		}
		
		public static InterGemDef GetData(int typeId)
		{
			if(dataMap.ContainsKey(typeId))
			{
				return dataMap[typeId];
			}
			return null;
		}
		
		/// <summary>
		/// Runs only on the first load or when reload is true. A missing resource leaves the map
		/// and isLoaded unchanged.
		/// </summary>
		public static void LoadData(bool reload=false)
		{
			if(!IsLoaded || reload)
			{
				TextAsset ta = Resources.Load("data/data/gemStoneDef") as TextAsset;
				if( ta != null )
				{
						// The JSON parse runs outside the try block, so its errors reach the
						// caller.
						JsonData json = JsonMapper.ToObject(ta.text);
						try
					{
						dataMap.Clear();
						foreach (string key in ((IDictionary)json).Keys)
						{
							AddData(Parse(json[key]));
						}
						isLoaded = true;
					}
					catch (Exception e)
					{
						// Any error while reading entries leaves the map empty and isLoaded false.
						dataMap.Clear();
						isLoaded= false;
						Debug.LogError(e);
					}
				}
			}
		}
	
		/// <summary>
		/// Each field uses int.Parse on its map entry, so a missing key or a non-numeric value
		/// throws.
		/// </summary>
		public static InterGemDef Parse(object obj)
		{
			IDictionary map=obj as IDictionary;
			if (map != null) 
			{
				InterGemDef gem= new InterGemDef();

				int id=int.Parse(map["id"].ToString());
				int type=int.Parse(map["type"].ToString());
				int level=int.Parse(map["level"].ToString());
				int next_id=int.Parse(map["next_id"].ToString());
				int exp=int.Parse(map["exp"].ToString());
				int give_exp=int.Parse(map["give_exp"].ToString());
				int attmin =int.Parse(map["attmin"].ToString());
				int attmax =int.Parse(map["attmax"].ToString());
				int acmin =int.Parse(map["acmin"].ToString());
				int acmax =int.Parse(map["acmax"].ToString());
				int macmin =int.Parse(map["macmin"].ToString());
				int macmax =int.Parse(map["macmax"].ToString());
				string name = map["name"].ToString();
				int hp = int.Parse(map["hp"].ToString());

				gem.id = id;
				gem.type= type;
				gem.level = level;
				gem.next_id = next_id;
				gem.exp = exp;
				gem.give_exp = give_exp;
				
				gem.attmin = attmin;
				gem.attmax = attmax;
				gem.acmin = acmin;
				gem.acmax = acmax;
				gem.macmin = macmin;
				gem.macmax = macmax;
				gem.hp = hp;

				gem.name = name;

				return gem;
			} 
			else
				return null;
		}
	}
}
