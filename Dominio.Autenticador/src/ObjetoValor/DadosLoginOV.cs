/*
 * Carries a URL, a user code and an event timestamp as plain settable properties with no
 * validation.
 */
using System;
using Contexto.Comum.Entidades;

namespace Dominio.Autenticador.ObjetoValor
{
    public class DadosLoginOV
    {
        public string Url { get; set; }
        public int CodigoUsuario { get; set; }

        public DateTime DataHoraEvento { get; set; }
    }
}
