/*
 * Carries the data for updating an operation configuration's macro: macro code, CRC and version,
 * plus CodigoMacroOld. The macro fields are nullable, so a configuration can be left with no
 * macro.
 */
using System;
using System.Net.Http;
using Aplicacao.Geral.Componente.Estrutura;
using Contexto.Controle.Entidades;

namespace Dominio.Controle.ObjetoValor
{
    public class OpAssistConfigMacroAtualizaOV
    {
        public int Codigo { get; set; }
        public int CodigoOperacao { get; set; }
        public int? CodigoMacro { get; set; }
        public int? CrcMacro { get; set; }
        public string VersaoMacro { get; set; }
        public int CodigoEmpresa { get; set; }
        public DateTime DataAlteracao { get; set; }
        public int? CodigoMacroOld { get; set; }
    }
}
