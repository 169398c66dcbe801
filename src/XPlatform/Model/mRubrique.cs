/*
 * Describes a section by description, two URIs and an enum value; the constructor starts all three
 * strings empty.
 */
using System;

namespace QuariTro.XPlatform.Model {
	public class mRubrique {
		public string Description { get; set; }
		public string Uri { get; set; }
		public string Uri2 { get; set; }
		public Definitions.Rubrique EnumRubrique { get; set; }

		public mRubrique() {
			this.Description = string.Empty;
			this.Uri = string.Empty;
			this.Uri2 = string.Empty;
		}
	}
}
