/*
 * Holds one colour's name, RGB text and HTML colour; the constructor's third argument becomes
 * CorHtml.
 */
namespace Area.Comum.Helpers
{
    public class Cor
    {
        public Cor(string nome, string rgb, string cor)
        {
            Nome = nome;
            Rgb = rgb;
            CorHtml = cor;
        }

        public string Nome { get; set; }
        public string Rgb { get; set; }
        public string CorHtml { get; set; }
    }


}
