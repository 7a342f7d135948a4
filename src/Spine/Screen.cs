/*
 * Showing a screen activates its object; subclasses may override Show.
 */
namespace Spine {
	public class Screen : BaseClass {
		public virtual void Show () {
			gc.SetActive(true);
		}
	}
}
