// Stands in for AutoMapper's old static API: the options of one destination member in ForMember.
using System;

namespace AutoMapper
{
    public sealed class MemberConfigurationExpression<TSource>
    {
        internal bool Ignorado;
        internal Func<object, object> Valor;

        /// <summary>
        /// O membro não é mapeado e mantém o valor que o destino já tem.
        /// </summary>
        public void Ignore()
        {
            Ignorado = true;
        }

        /// <summary>
        /// O membro recebe o valor calculado da origem, convertido para o tipo do membro.
        /// </summary>
        public void MapFrom<TMember>(Func<TSource, TMember> sourceMember)
        {
            Valor = origem => sourceMember((TSource)origem);
        }
    }
}
