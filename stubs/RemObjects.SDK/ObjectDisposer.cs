// Stands in for RemObjects SDK's ObjectDisposer: keeps the values read for one event and disposes
// those that are disposable (arrays item by item) once the handlers are done.
using System;
using System.Collections.Generic;

namespace RemObjects.SDK
{
    public class ObjectDisposer : IDisposable
    {
        private readonly List<object> objetos;

        public ObjectDisposer(int capacidade)
        {
            objetos = new List<object>(capacidade);
        }

        public void Add(object objeto)
        {
            objetos.Add(objeto);
        }

        public void Dispose()
        {
            foreach (var objeto in objetos)
            {
                var lista = objeto as Array;
                if (lista != null)
                {
                    foreach (var item in lista)
                        (item as IDisposable)?.Dispose();
                }
                else
                    (objeto as IDisposable)?.Dispose();
            }
            objetos.Clear();
        }
    }
}
