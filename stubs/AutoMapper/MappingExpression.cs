// Stands in for AutoMapper's old static API: the expression that Mapper.CreateMap returns.
using System;
using System.Linq.Expressions;
using AutoMapper.Internal;

namespace AutoMapper
{
    public sealed class MappingExpression<TSource, TDestination>
    {
        private readonly MapaTipos _mapa;

        internal MappingExpression(MapaTipos mapa)
        {
            _mapa = mapa;
        }

        /// <summary>
        /// Configura um membro do destino: opt.Ignore() ou opt.MapFrom(s => ...). A última configuração vale.
        /// </summary>
        public MappingExpression<TSource, TDestination> ForMember(Expression<Func<TDestination, object>> destinationMember,
            Action<MemberConfigurationExpression<TSource>> memberOptions)
        {
            var corpo = destinationMember.Body is UnaryExpression ? ((UnaryExpression)destinationMember.Body).Operand : destinationMember.Body;
            // In this stub a nested member such as d => d.A.B passes and configures B by name,
            // whereas AutoMapper throws unless the member is top-level.
            var membro = corpo as MemberExpression;
            if (membro == null)
                throw new ArgumentException("ForMember needs a member of the destination, such as d => d.Nome.", "destinationMember");

            var opcoes = new MemberConfigurationExpression<TSource>();
            memberOptions(opcoes);
            if (opcoes.Ignorado)
                _mapa.Regras[membro.Member.Name] = null;
            else if (opcoes.Valor != null)
                _mapa.Regras[membro.Member.Name] = opcoes.Valor;
            return this;
        }
    }
}
