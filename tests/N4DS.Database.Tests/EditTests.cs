/*
 * Checks editing in the declaration database. Fichier.SetRubriqueValue converts text, dates and
 * decimals by the rubrique's nature, and BindableRubrique wraps a rubrique for display,
 * enumerations and signed amounts. Structural changes add, duplicate, delete, move or delay
 * sous-groupes, guarded by CanAdd, CanDelete and CanMove. Edits and structural changes are
 * announced through the database's On… callbacks. A serializer round trip confirms that a split
 * signed amount survives saving.
 */
using System.Collections.Generic;
using System.Linq;
using N4DS.Database;
using Xunit;

namespace DatabaseTests
{
  public class EditTests
  {
    [Fact]
    public void ValuesAreConvertedByNatureAndEditsAreAnnounced()
    {
      var db = Sample.Load(Sample.Garage("01"));
      var edited = new List<string>();
      // Every edit below, including the one made through BindableRubrique, must be reported in
      // order. The list is compared at the end.
      db.OnEditRubrique = r => edited.Add(r.Code);

      var montant = db.GetFirstRubrique("S21.G00.50.004");
      // Space digit grouping and a comma decimal are accepted, and the value is stored as 1234.5
      // with a dot.
      db.SetRubriqueValue(montant, "1 234,5");
      Assert.Equal("1234.5", montant.Value);
      Assert.Equal(1234.5m, montant.TypedValue);

      var naissance = db.GetFirstRubrique("S21.G00.30.006");
      db.SetRubriqueValue(naissance, new System.DateTime(1986, 4, 2));
      Assert.Equal(new System.DateTime(1986, 4, 2), naissance.TypedValue);

      var ordre = db.GetFirstRubrique("S20.G00.05.004");
      // A decimal 7 is stored as the text 7 with no decimal part.
      db.SetRubriqueValue(ordre, 7m);
      Assert.Equal("7", ordre.Value);

      // The enumeration code 01 displays as Masculin. Setting 02 changes both the code and the
      // display, and the choice list holds exactly 01 and 02.
      var sexe = new BindableRubrique(db.GetFirstRubrique("S21.G00.30.005"));
      Assert.Equal("Masculin", sexe.ValueDisplay);
      sexe.Value = "02";
      Assert.Equal("02", sexe.EnumerationCode);
      Assert.Equal("Féminin", sexe.ValueDisplay);
      Assert.Equal(new[] { "01", "02" }, sexe.ListeChoix.Select(v => v.Value));

      Assert.Equal(new[] { "S21.G00.50.004", "S21.G00.30.006", "S20.G00.05.004", "S21.G00.30.005" }, edited);
      // Any edit sets the NeedCheck flag.
      Assert.True((db.Dirty & Fichier.DirtyStatus.NeedCheck) != 0);
    }

    [Fact]
    public void TextThatIsNotANumberIsKeptThenClearedAndAZeroWithoutConstraintIsNotDeclared()
    {
      var db = Sample.Load(Sample.Garage("01"));
      var montant = db.GetFirstRubrique("S21.G00.50.004");
      // Text that does not parse is kept as typed, and null clears the value to an empty string.
      db.SetRubriqueValue(montant, "abc");
      Assert.Equal("abc", montant.Value);
      db.SetRubriqueValue(montant, null);
      Assert.Equal("", montant.Value);

      var numero = db.GetSousGroupes("S21.G00.50").First().GetRubriqueDirect("S21.G00.50.003");
      db.SetRubriqueValue(numero, "2");
      // A rubrique that held a number still accepts plain text afterwards.
      db.SetRubriqueValue(numero, "deux");
      Assert.Equal("deux", numero.Value);

      var net = db.GetFirstRubrique("S21.G00.50.002");
      db.SetRubriqueValue(net, "0");
      // Setting 0 leaves IsSQL false for this rubrique.
      Assert.False(net.IsSQL);
    }

    [Fact]
    public void ANegativeAmountIsKeptAsItsSignRubrique()
    {
      var db = Sample.Load(Sample.Garage("01"));
      // On a new S21.G00.79, writing -250 stores the magnitude 250 in .004 and N in .005. Reading
      // the wrapper combines them back to -250, and after saving and reloading TypedValue is still
      // -250.
      var composant = db.GetSousGroupes("S21.G00.78").First().AddSousGroupe("S21.G00.79");
      var montant = new BindableRubrique(composant.GetRubriqueDirect("S21.G00.79.004"));
      montant.Value = "-250";
      Assert.Equal("N", composant.GetRubriqueDirect("S21.G00.79.005").Value);
      Assert.Equal("250", montant.Rubrique.Value);
      Assert.Equal(-250m, montant.Value);

      var saved = new System.IO.StringWriter();
      new System.Xml.Serialization.XmlSerializer(typeof(Fichier)).Serialize(saved, db);
      Assert.Equal(-250m, Sample.Bind(saved.ToString()).GetFirstRubrique("S21.G00.79.004").TypedValue);

      // A positive amount flips the sign rubrique to P.
      montant.Value = 30m;
      Assert.Equal("P", composant.GetRubriqueDirect("S21.G00.79.005").Value);
      Assert.Equal(30m, montant.Value);
    }

    [Fact]
    public void StructureChangesKeepTheirGuardsAndAreAnnounced()
    {
      var db = Sample.Load(Sample.Garage("01"));
      var added = new List<string>();
      var deleted = new List<string>();
      db.OnAddSousGroupe = g => added.Add(g.Code);
      db.OnDeleteSousGroupe = g => deleted.Add(g.Code);
      // Adding one S21.G00.30 must add 8 rubriques to the total.
      var total = db.TotalRubricCount;

      var etablissement = db.GetSousGroupes("S21.G00.11").Single();
      Assert.True(etablissement.CanAddSousGroupe("S21.G00.30"));
      // S21.G00.40 cannot be added directly under this sous-groupe, though S21.G00.30 can.
      Assert.False(etablissement.CanAddSousGroupe("S21.G00.40"));
      var nouveau = etablissement.AddSousGroupe("S21.G00.30");
      Assert.Equal(new[] { "S21.G00.30" }, added);
      Assert.Equal(total + 8, db.TotalRubricCount);
      Assert.Contains(etablissement.AccessibleActions.AddableSousGroupeList, a => a.Code == "S21.G00.30");

      var leroy = db.GetSousGroupes("S21.G00.30").Single(g => g.Matricule == "002");
      // The copy keeps matricule 002 but gets a new ID. Three individuals plus the added one plus
      // the copy makes five, and deleting the added one leaves four.
      var copy = leroy.Duplicate();
      Assert.Equal("002", copy.Matricule);
      Assert.NotEqual(leroy.ID, copy.ID);
      Assert.Equal(5, db.GetSousGroupes("S21.G00.30").Count());

      nouveau.Delete();
      Assert.Contains("S21.G00.30", deleted);
      Assert.Equal(4, db.GetSousGroupes("S21.G00.30").Count());
      // The emitter and the first root sous-groupe refuse deletion.
      Assert.False(db.GetSousGroupes("S10.G00.01").Single().CanDelete);
      Assert.False(db.SousGroupes[0].CanDelete);

      // The second S21.G00.51 moves to first place, where CanMoveUp becomes false, and MoveDown
      // puts it back second.
      var remunerations = leroy.GetSousGroupesRecursive("S21.G00.51").ToList();
      var second = remunerations[1];
      Assert.True(second.CanMoveUp);
      second.MoveUp();
      Assert.Same(second, leroy.GetSousGroupesRecursive("S21.G00.51").First());
      Assert.False(second.CanMoveUp);
      second.MoveDown();
      Assert.Same(second, leroy.GetSousGroupesRecursive("S21.G00.51").ElementAt(1));

      var versement = leroy.GetSousGroupesRecursive("S21.G00.50").Single();
      var delayed = new List<string>();
      db.OnDelaySousGroupe = g => delayed.Add(g.Code);
      Assert.True(db.HaveDelayable);
      // Delaying the versement also marks its S21.G00.78 children as delayed, but only the
      // versement itself is announced.
      versement.SetDelayed(true);
      Assert.True(versement.GetSousGroupesRecursive("S21.G00.78").First().IsDelayed);
      Assert.Equal(new[] { "S21.G00.50" }, delayed);
    }
  }
}
