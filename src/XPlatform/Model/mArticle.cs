/*
 * Holds one news article's data for display, read from JSON with a custom converter for the
 * publication timestamp, and derives date strings and visibility flags from the stored fields. The
 * constructor starts most string properties as empty text, which the Length checks in ImageVisible
 * and TeaserVisible rely on.
 */
using System;
using Newtonsoft.Json;

namespace QuariTro.XPlatform.Model {
	public class mArticle {
		string _image;

		public int ArticleID { get; set; }
		public string Title { get; set; }
		public string Uri { get; set; }
		public string Image {
			get { return _image; }
			set { _image = value; }
		}
		/// <summary>
		/// Parsed by DateTimeOffsetConverter; null means no date, and both date strings below then
		/// return empty.
		/// </summary>
		[JsonConverter(typeof(DateTimeOffsetConverter))]
		public DateTimeOffset? PublicationDateTime { get; set; }
		public string sDate {
			get {
				if (!this.PublicationDateTime.HasValue)
					return string.Empty;
				// Converted to device local time first, e.g. 14:05 UTC on March 3 on a UTC+4
				// device gives "Mar 03, 18:05" under an English culture.
				return this.PublicationDateTime.Value.LocalDateTime.ToString("MMM dd, HH:mm");
			}
		}
		public string sDateAgo {
			get {
				if (!this.PublicationDateTime.HasValue)
					return string.Empty;
				return Functions.ConvertDateTimeToTimeAgo(this.PublicationDateTime.Value.LocalDateTime);
			}
		}
		public string Teaser { get; set; }
		public string Content { get; set; }
		public string Author { get; set; }
		public string Author_Uri { get; set; }
		public string Comments { get; set; }
		public int NewsSourceID { get; set; }
		public string SourceText { get; set; }
		public bool ImageVisible {
			get {
				// True whenever Image holds at least one character, whitespace included.
				if (Image.Length > 0) {
					return true;
				} else {
					return false;
				}
			}
		}
		public bool TeaserVisible {
			get {
				if (Teaser.Length > 0)
					return true;
				else
					return false;
			}
		}
		public string AudioElement { get; set; }
		public string VideoURL { get; set; }
		public string VideoId { get; set; }
		public int ReadCount { get; set; }
		public int? CategoryID { get; set; }
		public string CategoryDescription { get; set; }
		/// <summary>
		/// Depends only on a category ID being present; CategoryDescription is not checked.
		/// </summary>
		public bool CategoryVisible => CategoryID.HasValue;
		public bool IsWebView { get; set; }

		public mArticle() {
			Title = String.Empty;
			Uri = String.Empty;
			Image = String.Empty;
			Teaser = String.Empty;
			Content = String.Empty;
			Author = string.Empty;
			Author_Uri = String.Empty;
			Comments = String.Empty;
			AudioElement = String.Empty;
			VideoId = string.Empty;
			VideoURL = String.Empty;
			CategoryDescription = string.Empty;
		}
	}
}
