/*
 * Pairs a header name with a string value; both properties are freely settable.
 */
namespace BriteNo.Views.CocossharpGameTable.POPUPPAGES
{
    public class TourneyListClass
    {
        public string HeaderName { get; set; }
        public string Value { get; set; }
    }
}
