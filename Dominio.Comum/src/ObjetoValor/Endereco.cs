/*
 * Address value with its parts, coordinates and a description. It renders the parts as a single
 * line of text.
 */
using System.Text;

namespace Dominio.Comum.ObjetoValor
{
    public class Endereco
    {
        public string Rua { get; set; }
        public string Numero { get; set; }
        public string Cep { get; set; }
        public string Cidade { get; set; }
        public string Estado { get; set; }
        public string Bairro { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }

        /// <summary>
        /// Appends only the non-empty parts, so Rua "A", Numero "10", Cidade "B", Estado "C" gives
        /// "A, 10, B - C". An empty Rua makes the text start with ", ".
        /// </summary>
        public override string ToString()
        {
            var strEnd = new StringBuilder();

            if (!string.IsNullOrEmpty(Rua))
                strEnd.Append(Rua);

            if (!string.IsNullOrEmpty(Numero))
                strEnd.Append(", " + Numero);

            if (!string.IsNullOrEmpty(Bairro))
                strEnd.Append(", " + Bairro);

            if (!string.IsNullOrEmpty(Cidade))
                strEnd.Append(", " + Cidade);

            if (!string.IsNullOrEmpty(Estado))
                strEnd.Append(" - " + Estado);

            return strEnd.ToString();
        }

        /// <summary>
        /// Adds ", " and Cep when Cep is present; coordinates and Descricao never appear in either
        /// text.
        /// </summary>
        public string EnderecoCompleto
        {
            get
            {
                return string.IsNullOrEmpty(Cep) 
                    ? ToString() 
                    : ToString() + ", " + Cep;
            }
        }

        public string Descricao { get; set; }
    }
}
