// Stand-in for the TabTale publisher framework's rate-us service: the player has never rated the game, so the prompt may show.
namespace TabTale
{
	public interface IRateUsService
	{
	}

	public class RateUsService : IRateUsService
	{
		public bool NeverShow
		{
			get { return false; }
		}
	}
}
