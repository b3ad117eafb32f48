/*
 * Maps MotoristaDisponivelOperacao onto rows read from the Firebird view
 * VIEW_MOTORISTAS_POSSIVEIS_OP, with Identificador as key and Nome taken from NOME_MOTORISTA.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Operacao.Mapping
{
    public class MotoristasDisponiveisOperacaoMap : EntityTypeConfiguration<Contexto.Operacao.Entidades.MotoristaDisponivelOperacao>
    {
        public MotoristasDisponiveisOperacaoMap()
        {
            // Primary Key
            HasKey(t => t.Identificador);
            // Identity tells EF that the database supplies Identificador, so EF does not send it
            // on insert.
            this.Property(t => t.Identificador).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // Table & Column Mappings
            this.ToTable("VIEW_MOTORISTAS_POSSIVEIS_OP", "Firebird");
            this.Property(t => t.Identificador).HasColumnName("IDENTIFICADOR");
            this.Property(t => t.Nome).HasColumnName("NOME_MOTORISTA");
        }
    }
}
