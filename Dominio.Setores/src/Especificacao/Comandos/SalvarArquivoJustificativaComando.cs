/*
 * Same shape as the contestation file command, but keyed by a justification code. The constructor
 * copies the file strings, code and date as given.
 */
using System;
using System.Collections.Generic;

namespace Dominio.Setores.Especificacao.Comandos
{
    public class SalvarArquivoJustificativaComando : InfraEstrutura.Geral.Comando
    {
        public int CodigoJustificativa { get; set; }

        public List<String> Files { get; set; }

        public DateTime Data { get; set; }


        public SalvarArquivoJustificativaComando(int codigoJustificativa, List<String> files, DateTime data)
        {
            CodigoJustificativa = codigoJustificativa;
            Files = files;
            Data = data;
        }
    }
}
