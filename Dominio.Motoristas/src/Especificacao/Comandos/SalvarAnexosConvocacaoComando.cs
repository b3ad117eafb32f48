/*
 * Carries the AnexoConvocacao entities to be saved as summons attachments, kept as the same
 * sequence passed to the constructor.
 */
using Contexto.Motoristas.Entidades;
using InfraEstrutura.Geral;
using System.Collections.Generic;

namespace Dominio.Motoristas.Especificacao.Comandos
{
    public class SalvarAnexosConvocacaoComando : Comando
    {
        public SalvarAnexosConvocacaoComando(IEnumerable<AnexoConvocacao> anexos)
        {
            Anexos = anexos;
        }
        public IEnumerable<AnexoConvocacao> Anexos { get; set; }
    }
}
