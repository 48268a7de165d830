/*
 * Reply to an Article 9 update: a success flag and an error message text.
 */
namespace PelmeRex.Models.Response
{
    public class UpdateArticle9Response
    {
        public bool Success { get; set; }

        public string ErrorMessage { get; set; }
    }
}
