/*
 * Small enums for panel shift, return-or-key field kind and template type; ETemplate skips value
 * 2.
 */
namespace Dominio.Terminais.Enumeradores
{
    public enum ETurnoPainel
    {
        Indefinido = 0,

        Diurno = 1,

        Noturno = 2
    }

    public enum TipoCampoChaveRetorno
    {
        Retorno = 1,

        Chave = 2
    }
    
    public enum ETemplate
    {
        Terminal = 0,

        Rodoviario = 1,

        Fretamento = 3
    }
}
