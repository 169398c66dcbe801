/*
 * Paging and search input sent as a JSON request body; by default it starts at the first item with
 * no search text.
 */
namespace QuariTro.XPlatform
{
    public class QueryParameter
    {
        public QueryParameter()
        {
            Skip = 0;
            SearchText = string.Empty;
        }

        public int Skip { get; set; }

        public string SearchText { get; set; }
    }
}
