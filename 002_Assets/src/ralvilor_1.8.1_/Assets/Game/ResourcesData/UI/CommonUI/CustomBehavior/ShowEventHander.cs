/// <summary>What a daily-charge row hands its panel: the request type, the talk id and the row's index.</summary>
public delegate void ShowEventHander(int type, int talkid, int index);
