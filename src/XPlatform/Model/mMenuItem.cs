/*
 * Menu entry with an ID, a title and its target page type.
 */
using System;

namespace QuariTro.XPlatform.Model {
	public class mMenuItem {
		public mMenuItem() {
		}

		public int Id { get; set; }
		public string Title { get; set; }
		public Type TargetType { get; set; }
	}
}
