/*
 * Delegate type that takes an int codigoDispositivo and returns a string.
 */
namespace Dominio.Terminais.Comandos
{
    public delegate string MetodoGeradorIdentificador(int codigoDispositivo);
}
