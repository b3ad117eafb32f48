using System;

namespace Dominio.EditorRD.ObjetoValor
{
    /// <summary>
    /// Configuração do setor manual de uma operação e macro: os nós da macro árvore que trazem a
    /// regional, o setor e o serviço, com as descrições para a tela.
    /// </summary>
    public class ConfiguracaoRD
    {
        public int Codigo { get; set; }

        public int CodigoOperacao { get; set; }

        public string Operacao { get; set; }

        public int CodigoMacro { get; set; }

        public string Macro { get; set; }

        public string StatusMacro { get; set; }

        public DateTime? DataMacro { get; set; }

        public int? MacroArvoreRegional { get; set; }

        public string Regional { get; set; }

        public int? MacroArvoreSetor { get; set; }

        public string Setor { get; set; }

        public int? MacroArvoreServico { get; set; }

        public string Servico { get; set; }
    }
}
