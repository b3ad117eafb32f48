// Stands in for System.Web.Http.OData (OData v3 query options): splits a $filter or $orderby text into terms.
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Xml;

namespace System.Web.Http.OData.Query
{
    /// <summary>
    /// Terms are names ("Codigo", "eq", "substringof"), literals ('ab', 5, 5L, 1.5M, datetime'...',
    /// guid'...') and the symbols ( ) , / : and a unary minus; the reader walks them in order.
    /// </summary>
    internal class LeitorExpressao
    {
        internal enum TipoTermo { Nome, Literal, Simbolo, Fim }

        internal class Termo
        {
            public TipoTermo Tipo;
            public string Texto;
            public object Valor;
            public int Posicao;
        }

        private readonly string texto;
        private readonly List<Termo> termos = new List<Termo>();
        private int indice;

        public LeitorExpressao(string texto)
        {
            this.texto = texto ?? string.Empty;
            int i = 0;
            while (true)
            {
                while (i < this.texto.Length && char.IsWhiteSpace(this.texto[i]))
                    i++;
                if (i >= this.texto.Length)
                    break;
                termos.Add(LerTermo(ref i));
            }
            termos.Add(new Termo { Tipo = TipoTermo.Fim, Texto = string.Empty, Posicao = this.texto.Length });
        }

        #region Cursor

        public Termo Atual
        {
            get { return termos[indice]; }
        }

        public void Avancar()
        {
            if (indice < termos.Count - 1)
                indice++;
        }

        /// <summary>
        /// Consumes the current term when it is the given name or symbol.
        /// </summary>
        public bool Aceitar(string valor)
        {
            if (!EhTermo(Atual, valor))
                return false;
            Avancar();
            return true;
        }

        public bool EhTermo(Termo termo, string valor)
        {
            return (termo.Tipo == TipoTermo.Nome || termo.Tipo == TipoTermo.Simbolo) && termo.Texto == valor;
        }

        public void Esperar(string valor)
        {
            if (!Aceitar(valor))
                throw Erro(string.Format("esperado '{0}'", valor));
        }

        public void EsperarFim()
        {
            if (Atual.Tipo != TipoTermo.Fim)
                throw Erro("termo inesperado");
        }

        public string EsperarNome()
        {
            if (Atual.Tipo != TipoTermo.Nome)
                throw Erro("esperado um nome");
            string nome = Atual.Texto;
            Avancar();
            return nome;
        }

        public FormatException Erro(string mensagem)
        {
            return new FormatException(string.Format("Expressão OData inválida '{0}': {1} na posição {2} ('{3}').",
                texto, mensagem, Atual.Posicao, Atual.Texto));
        }

        #endregion

        #region Leitura

        private Termo LerTermo(ref int i)
        {
            int inicio = i;
            char c = texto[i];

            if ("(),/:".IndexOf(c) >= 0)
            {
                i++;
                return new Termo { Tipo = TipoTermo.Simbolo, Texto = c.ToString(), Posicao = inicio };
            }
            if (c == '\'')
            {
                string valor = LerAspas(ref i);
                return new Termo { Tipo = TipoTermo.Literal, Texto = texto.Substring(inicio, i - inicio), Valor = valor, Posicao = inicio };
            }
            if (char.IsDigit(c) || (c == '-' && i + 1 < texto.Length && char.IsDigit(texto[i + 1])))
                return LerNumero(ref i);
            if (c == '-')
            {
                i++;
                return new Termo { Tipo = TipoTermo.Simbolo, Texto = "-", Posicao = inicio };
            }
            if (char.IsLetter(c) || c == '_' || c == '$')
            {
                while (i < texto.Length && (char.IsLetterOrDigit(texto[i]) || texto[i] == '_' || texto[i] == '$' || texto[i] == '.'))
                    i++;
                string nome = texto.Substring(inicio, i - inicio);
                if (i < texto.Length && texto[i] == '\'')
                {
                    string conteudo = LerAspas(ref i);
                    return new Termo { Tipo = TipoTermo.Literal, Texto = texto.Substring(inicio, i - inicio), Valor = LerTipado(nome, conteudo, inicio), Posicao = inicio };
                }
                return new Termo { Tipo = TipoTermo.Nome, Texto = nome, Posicao = inicio };
            }
            throw new FormatException(string.Format("Expressão OData inválida '{0}': caractere '{1}' na posição {2}.", texto, c, inicio));
        }

        /// <summary>
        /// Reads a quoted text starting at the opening quote; two quotes stand for one.
        /// </summary>
        private string LerAspas(ref int i)
        {
            int inicio = i;
            var valor = new StringBuilder();
            i++;
            while (i < texto.Length)
            {
                if (texto[i] == '\'')
                {
                    if (i + 1 < texto.Length && texto[i + 1] == '\'')
                    {
                        valor.Append('\'');
                        i += 2;
                        continue;
                    }
                    i++;
                    return valor.ToString();
                }
                valor.Append(texto[i++]);
            }
            throw new FormatException(string.Format("Expressão OData inválida '{0}': texto sem aspas de fecho na posição {1}.", texto, inicio));
        }

        /// <summary>
        /// Integers are int, or long when too big; L, M, D and F suffixes give long, decimal,
        /// double and float; other numbers with a point or exponent are double.
        /// </summary>
        private Termo LerNumero(ref int i)
        {
            int inicio = i;
            i++;
            while (i < texto.Length && (char.IsDigit(texto[i]) || texto[i] == '.'))
                i++;
            if (i < texto.Length && (texto[i] == 'e' || texto[i] == 'E'))
            {
                i++;
                if (i < texto.Length && (texto[i] == '+' || texto[i] == '-'))
                    i++;
                while (i < texto.Length && char.IsDigit(texto[i]))
                    i++;
            }
            string numero = texto.Substring(inicio, i - inicio);
            char sufixo = i < texto.Length ? char.ToUpperInvariant(texto[i]) : '\0';
            var cultura = CultureInfo.InvariantCulture;
            object valor;
            try
            {
                switch (sufixo)
                {
                    case 'L':
                        valor = long.Parse(numero, NumberStyles.AllowLeadingSign, cultura);
                        i++;
                        break;
                    case 'M':
                        valor = decimal.Parse(numero, NumberStyles.Float, cultura);
                        i++;
                        break;
                    case 'D':
                        valor = double.Parse(numero, NumberStyles.Float, cultura);
                        i++;
                        break;
                    case 'F':
                        valor = float.Parse(numero, NumberStyles.Float, cultura);
                        i++;
                        break;
                    default:
                        int inteiro;
                        long longo;
                        if (numero.IndexOfAny(new[] { '.', 'e', 'E' }) >= 0)
                            valor = double.Parse(numero, NumberStyles.Float, cultura);
                        else if (int.TryParse(numero, NumberStyles.AllowLeadingSign, cultura, out inteiro))
                            valor = inteiro;
                        else if (long.TryParse(numero, NumberStyles.AllowLeadingSign, cultura, out longo))
                            valor = longo;
                        else
                            valor = decimal.Parse(numero, NumberStyles.Float, cultura);
                        break;
                }
            }
            catch (OverflowException e)
            {
                throw new FormatException(string.Format("Expressão OData inválida '{0}': número '{1}' fora dos limites.", texto, numero), e);
            }
            return new Termo { Tipo = TipoTermo.Literal, Texto = texto.Substring(inicio, i - inicio), Valor = valor, Posicao = inicio };
        }

        private object LerTipado(string tipo, string conteudo, int posicao)
        {
            try
            {
                switch (tipo.ToLowerInvariant())
                {
                    case "datetime":
                        return XmlConvert.ToDateTime(conteudo, XmlDateTimeSerializationMode.RoundtripKind);
                    case "datetimeoffset":
                        return XmlConvert.ToDateTimeOffset(conteudo);
                    case "guid":
                        return Guid.Parse(conteudo);
                    case "time":
                        return conteudo.TrimStart('-').StartsWith("P")
                            ? XmlConvert.ToTimeSpan(conteudo)
                            : TimeSpan.Parse(conteudo, CultureInfo.InvariantCulture);
                }
            }
            catch (OverflowException e)
            {
                throw new FormatException(string.Format("Expressão OData inválida '{0}': {1}'{2}' fora dos limites.", texto, tipo, conteudo), e);
            }
            throw new FormatException(string.Format("Expressão OData inválida '{0}': literal {1}'...' não suportado na posição {2}.", texto, tipo, posicao));
        }

        #endregion
    }
}
