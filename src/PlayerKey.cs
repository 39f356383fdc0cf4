/// <summary>
/// String constants: two particle resource paths passed to PlayParticle, plus two further string
/// keys.
/// </summary>
public class PlayerKey
{
	//特效
	public const string Nailsalon_Particle_001 = "particle/Particle_nail_star_001";
	public const string Nailsalon_Particle_002 = "particle/Particle_nail_star_002";
	
	public const string GameAudioType_Nail_Remove = "button_click_07";

	public const string Store_NoInternet = "Store_NoInternet";
	
}
