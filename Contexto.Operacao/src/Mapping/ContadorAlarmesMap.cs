/*
 * Maps the ContadorAlarmes read model onto the view VIEW_CONTADOR_ALARMES in the "Firebird"
 * schema. Each view row gives pending, valid and invalid counts for one CodigoLinhaTabela.
 */
using System.Data.Entity.ModelConfiguration;
using Contexto.Operacao.Entidades;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.Operacao.Mapping
{
    public class ContadorAlarmesMap : EntityTypeConfiguration<ContadorAlarmes>
    {
        public ContadorAlarmesMap()
        {
            // CodigoLinhaTabela is the key, so each row in the view must have a distinct value for
            // EF to tell the rows apart.
            HasKey(t => t.CodigoLinhaTabela);
            this.ToTable("VIEW_CONTADOR_ALARMES", "Firebird");

            Property(t => t.CodigoLinhaTabela).HasColumnName("CODIGO_LINHA_TABELA");
            // The three count columns map onto properties named with Qtd instead of the view's
            // QUANTIDADE prefix.
            Property(t => t.QtdAlarmesPendentes).HasColumnName("QUANTIDADE_PENDENTES");
            Property(t => t.QtdAlarmesValidos).HasColumnName("QUANTIDADE_VALIDOS");
            Property(t => t.QtdAlarmesInvalidos).HasColumnName("QUANTIDADE_INVALIDOS");
        }
    }
}
