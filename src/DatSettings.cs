/// <summary>
/// Saved settings: volumes, vibration and the text language.
/// </summary>
public class DatSettings
{
	public float musicVolume;
	public float sfxVolume;
	public bool vibrate;
	public string language;
}
