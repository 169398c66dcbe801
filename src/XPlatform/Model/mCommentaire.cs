/*
 * Holds one comment's author, date text and content as strings.
 */
using System;

namespace QuariTro.XPlatform.Model {
	public class mCommentaire {
		public string Author { get; set; }
		public string DateTime { get; set; }
		public string Content { get; set; }

		public mCommentaire( ) {
		}
	}
}
