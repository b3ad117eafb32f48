/*
 * Lists the kinds of change to a configuration, each with a Portuguese label in Description.
 */
using System.ComponentModel;

namespace Dominio.Controle.Enumeradores
{
    public enum TipoAlteracao
    {
        [Description("Criação da configuração")]
        Adicionar = 0,
        [Description("Edição da configuração")]
        Editar = 1,
        [Description("Remoção da configuração")]
        Exluir = 2
    }
}
