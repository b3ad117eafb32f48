/*
 * Stores a list of terminal coordinate objects in a cache and reads it back; implementations must
 * also be disposable.
 */
using Dominio.EditorLinhas.ObjetoValor;
using System;
using System.Collections.Generic;

namespace Dominio.EditorLinhas.Contratos.Aplicacao
{
    public interface IEditorLinhasCache : IDisposable
    {
        void SalvarTerminaisCache(List<TerminalCoordenadaOV> terminais);

        IEnumerable<TerminalCoordenadaOV> RecuperarTerminaisCache();

    }
}
