/*
 * Values are implicit, 0 to 3 in declared order, so reordering the members renumbers them.
 */
namespace Dominio.EditorRotas.Enumeradores
{
    public enum ETipoMensagemServidor
    {
        Sucesso,
        Informativo,
        Aviso,
        Erro
    }
}
