using System;

namespace Dominio.VeiculosGenerico.ObjetoValor
{
    /**<summary>
        Descrição: Classe de ObjetoValor para servir de chave de mapeamento entre o procedimento
                    de passagens e o DataReader que retorna este objeto. 
        Modelo de uso: QueryDatabase
        </summary>**/
    internal class DetalhesPassagemProcedure
    {
        /// <summary>
        /// Upper-case names match the procedure's column names so the DataReader can map them.
        /// </summary>
        public String MOTORISTA {get;set;}

        public String SETOR {get;set;}

        public String OPERACAO {get;set;}

        public int CODIGOEMPRESA { get; set; }
    }
}
