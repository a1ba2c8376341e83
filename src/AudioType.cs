// The index of each clip in AudioController.audioSources: 0 and 9 are music, the rest are sounds (7 and 8 are free).
public enum AudioType
{
	Menu = 0,
	Button_Press = 1,
	Money = 2,
	Coin = 3,
	CountDown321 = 4,
	CountDownGo = 5,
	Shatu = 6,
	BackGroundMusicInPlay = 9
}
