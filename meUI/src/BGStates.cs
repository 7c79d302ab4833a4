/// <summary>
/// Background music requests for meAudioController; SET_VOLUME only changes the volume.
/// </summary>
public enum BGStates
{
	NONE,
	SET_VOLUME,
	WORLDMAP_MUSIC,
	LEVELSELECT_MUSIC_1,
	GAMEPLAY_MUSIC,
	HipnoTip
}
