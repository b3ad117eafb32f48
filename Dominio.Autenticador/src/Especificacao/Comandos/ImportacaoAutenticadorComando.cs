/*
 * Pairs a parent authenticator code with a sequence of applications to import.
 */
using System.Collections.Generic;
using InfraEstrutura.Geral;
using Contexto.Comum.Entidades;

namespace Dominio.Autenticador.Especificacao.Comandos
{
    public class ImportacaoAutenticadorComando : Comando
    {
        public ImportacaoAutenticadorComando(int codigoAutenticadorPai, IEnumerable<AplicativoDalnolia> aplicativos)
        {
            CodigoAutenticadorPai = codigoAutenticadorPai;
            // Stored as given, so a lazy query is only enumerated when a consumer reads it,
            // possibly more than once.
            Aplicativos = aplicativos;
        }

        public int CodigoAutenticadorPai { get; set; }

        public IEnumerable<AplicativoDalnolia> Aplicativos { get; set; }

    }
}
