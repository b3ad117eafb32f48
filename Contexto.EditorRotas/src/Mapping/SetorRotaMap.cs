/*
 * Maps SetorRota to the SETORES_ROTAS table in the Firebird schema, with a database-generated key
 * and explicit column names. Each route row is tied to one Setor through CodigoSetor.
 */
using System.Data.Entity.ModelConfiguration;
using Contexto.EditorRotas.Entidades;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.EditorRotas.Mapping
{
    public class SetorRotaMap : EntityTypeConfiguration<SetorRota>
    {
        public SetorRotaMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);
            // Codigo is assigned by the database on insert, and EF fills it in on the entity after
            // SaveChanges.
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // Table & Column Mappings
            this.ToTable("SETORES_ROTAS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // CodigoSetor is both mapped to CODIGOSETOR and used as the foreign key of the
            // required Setor relationship below. Because that relationship is required, EF treats
            // the key as non-nullable, and Setor.SetorRota collects every route that points at
            // that Setor.
            this.Property(t => t.CodigoSetor).HasColumnName("CODIGOSETOR");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            this.Property(t => t.Apelido).HasColumnName("APELIDO");
            this.Property(t => t.Cor).HasColumnName("COR");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            this.Property(t => t.Ativo).HasColumnName("ATIVO");
            this.Property(t => t.InicioSequencia).HasColumnName("INICIO_SEQUENCIA");
            this.Property(t => t.UltimoPonto).HasColumnName("ULTIMO_PONTO");
            this.Property(t => t.DataAtivacao).HasColumnName("DATA_ATIVACAO");
            this.Property(t => t.DataHoraUltimaAtivacao).HasColumnName("DATAHORA_ULT_ATIVACAO");
            this.Property(t => t.RotaMobile).HasColumnName("ROTA_MOBILE");
            this.Property(t => t.CodigoUsuarioAtivacao).HasColumnName("CODIGO_USUARIO_ATIVACAO");
            // Relationships
            this.HasRequired(t => t.Setor)
                .WithMany(t => t.SetorRota)
                .HasForeignKey(d => d.CodigoSetor);
        }
    }
}
