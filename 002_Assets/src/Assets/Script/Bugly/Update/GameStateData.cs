/*
 * Saves and loads a ManagerData object as XML in ResVersion.xml through GameStateXML. SaveData
 * first stamps a fixed version and description. LoadData replaces the current object only when the
 * file text is not empty.
 */
using UnityEngine;

public class GameStateData : MonoBehaviour {
	
	public ManagerData myData;
	
	void Awake() {
		myData = new ManagerData();
	}
	
	private string _data;
	public string Data {
		get {
			return _data;
		}
		set {
			_data = value;
		}
	}
	
	public void SaveData() {
		ManageData();
		_data = GameStateXML.SerializeObject(myData,"ManagerData");
		GameStateXML.CreateXML("ResVersion.xml",_data);
		Debug.Log(_data);
	}
	
	public void ManageData() {
		myData.info.version = "1.0.0";
		myData.info.description = "检测到最新资源，请及时更新！";
	}
	
	public void LoadData() {
		_data = GameStateXML.LoadXML("ResVersion.xml");
		if(_data.ToString() != string.Empty) {
			myData = (ManagerData)GameStateXML.DeserializeObject(_data,"ManagerData");
		}
		Debug.Log(_data);
	}
}
