/*
 * Only holds a page index, a position and a page size.
 */
namespace Spine {
	public class PageScroller : BaseClass {
		public int page;
		public float position;
		public float pageSize;
	}
}
