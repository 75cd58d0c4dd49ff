/*
 * xUnit tests that drive the fare, shape and route name screens by invoking their private event
 * handlers, then read the results back through the table access classes. The constructor rebuilds
 * one timetable with two routes over the same three stops, and every test starts from that data.
 * Handlers are called through helpers shared with PeriodJobTests and RouteEditorJobTests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GTFSApp.Base;
using GTFSApp.DAO.Table;
using GTFSApp.DTO.Table;
using GTFSApp.Forms;
using GTFSApp.Utility;
using Xunit;

namespace GTFSApp.Tests
{
    /// <summary>
    /// 経路一覧から開く設定画面：運賃設定（GTFSFrm165）、描画データ（GTFSFrm200）、経路名設定（GTFSFrm140）
    /// </summary>
    public class RouteSettingsTests
    {
        /// <summary>
        /// Timetable ID assigned in the constructor; every insert and query in these tests is
        /// scoped by it.
        /// </summary>
        private readonly decimal id;

        /// <summary>
        /// 経路R1（便2本）とR2（便1本）：駅前→市役所→病院
        /// </summary>
        public RouteSettingsTests()
        {
            // xUnit creates a new instance for each test, so the reset and seeding run before
            // every test and no test sees another test's writes.
            TestDb.Reset();
            using (var conn = new BaseConnection())
            {
                id = new TTimetableAccess(conn).GetNextTimetableId();
                new TTimetableAccess(conn).Insert(new TTimetable(id, "2026冬", "A1", "20261201", "20270331"));
                // R1 and R2 share the long name 駅前～病院, so a translation keyed by that name stays
                // in use until R2 is renamed in the route name test.
                new TRoutesAccess(conn).Insert(new TRoutes(id, "R1", "A1", "1", "駅前～病院", "3", "FFFFFF", "000000", "", null, null));
                new TRoutesAccess(conn).Insert(new TRoutes(id, "R2", "A1", "2", "駅前～病院", "3", "FFFFFF", "000000", "", null, null));
                string[] stopIds = { "S1", "S2", "S3" };
                string[] names = { "駅前", "市役所", "病院" };
                for (int i = 0; i < 3; i++)
                {
                    // All stops start with an empty ZoneId; fare registration fills it in (checked
                    // in the fractional fare test).
                    new TStopsAccess(conn).Insert(new TStops { TimetableId = id, StopId = stopIds[i], StopName = names[i], StopLat = 35.5m, StopLon = 139.5m, ZoneId = "", LocationType = "0", ParentStation = "" });
                }
                foreach (string trip in new[] { "T1", "T2", "T3" })
                {
                    // T1 and T2 belong to R1 and T3 to R2, so R1 has two trips and R2 has one.
                    new TTripsAccess(conn).Insert(new TTrips(id, trip, "", trip == "T3" ? "R2" : "R1", "0", "", "", "平日", "", null, null));
                    for (int i = 0; i < 3; i++)
                    {
                        // The digit in the trip ID sets the hour: T1 gives 07:00:00, 07:10:00 and
                        // 07:20:00 at the three stops, and T3 gives 09:00:00 to 09:20:00.
                        string time = $"0{6 + trip[1] - '0'}:{i}0:00";
                        // StopSequence runs from 1 to 3, so every trip runs 駅前→市役所→病院.
                        new TStopTimesAccess(conn).Insert(new TStopTimes { TimetableId = id, TripId = trip, StopId = stopIds[i], StopSequence = i + 1, StopHeadsign = "", ArrivalTime = time, DepartureTime = time, PickupType = "0", DropOffType = "0" });
                    }
                }
            }
        }

        /// <summary>
        /// 画面クラス（基底）の非公開メソッドを呼ぶ。確認には「はい」で答え、エラー表示は例外にする
        /// </summary>
        private static void Call(object form, string method, params object[] args)
        {
            // Only the first message with the エラー: prefix is raised; any other message collected
            // during the call is ignored.
            string error = RouteEditorJobTests.AsUser(() => PeriodJobTests.Call(form, method, args)).FirstOrDefault(m => m.StartsWith("エラー:"));
            if (error != null)
            {
                // The prefix is removed so the exception Message matches the screen text exactly,
                // as the shape test asserts.
                throw new InvalidOperationException(error.Substring("エラー:".Length));
            }
        }

        private static T Control<T>(object form, string name) => PeriodJobTests.Control<T>(form, name);

        [Fact]
        public void Fare_IndividualAndUniformFaresRegisteredAndShownAgain()
        {
            // R1 is opened first; with no fare rules yet, the individual fare option is the
            // default.
            using (GTFSFrm165 frm = new GTFSFrm165(id, "A1", "R1"))
            {
                Call(frm, "GTFSFrm165_Load", frm, EventArgs.Empty);
                Assert.Equal(GTFSFrm020.TutorialFile.Frm165.GetValue(), RouteListJobTests.Help(frm));
                var fares = Control<DataGridView>(frm, "dgvFareAttribute");
                var table = Control<DataGridView>(frm, "dgvTriangularTable");
                Assert.True(Control<RadioButton>(frm, "rdoIndividual").Checked);

                // 運賃200と300を追加し、駅前→市役所・市役所→病院に200、駅前→病院に300
                foreach (string price in new[] { "200", "300" })
                {
                    // Each click starts a new editing row; setting the editing control's text and
                    // calling EndEdit commits it. Row 0 becomes 200 and row 1 becomes 300.
                    Call(frm, "BtnAddFare_Click", frm, EventArgs.Empty);
                    fares.EditingControl.Text = price;
                    fares.EndEdit();
                }
                // Selects exactly one fare row and the given triangular-table cells, then applies
                // that fare to those cells only.
                void Apply(int fareRow, params (int row, string col)[] cells)
                {
                    fares.ClearSelection();
                    fares.Rows[fareRow].Selected = true;
                    table.ClearSelection();
                    foreach (var (row, col) in cells)
                    {
                        table[col, row].Selected = true;
                    }
                    Call(frm, "BtnFareApply_Click", frm, EventArgs.Empty);
                }
                // The assertions below show the cell mapping: (0, colS3_2) is 市役所–病院, (1, colS2_1)
                // is 駅前–市役所, and (1, colS3_2) is 駅前–病院.
                Apply(0, (0, "colS3_2"), (1, "colS2_1"));
                Apply(1, (1, "colS3_2"));
                Call(frm, "BtnRegist_Click", frm, EventArgs.Empty);
            }

            using (var conn = new BaseConnection())
            {
                var rules = new TFareRulesAccess(conn).Select(id.ToString(), null, "R1", null, null);
                // Zone IDs are Z plus the stop ID, and fare IDs follow IF_<price>_0. Sorting by
                // origin plus destination gives a fixed order for comparison.
                Assert.Equal("ZS1-ZS2:IF_200_0 ZS1-ZS3:IF_300_0 ZS2-ZS3:IF_200_0",
                    string.Join(" ", rules.OrderBy(r => r.OriginId + r.DestinationId).Select(r => $"{r.OriginId}-{r.DestinationId}:{r.FareId}")));
                // 経路一覧の運賃：3区間すべてに運賃がある（ゾーンIDは英字）
                var routeRow = new DAO.GTFSAccess110(conn).SelectRouteList(id, "A1").Select("RouteId = 'R1'").Single();
                // Three stops give 3 stop pairs, and all of them have a fare.
                Assert.Equal("3/3", $"{routeRow["FareCnt"]}/{routeRow["AllFareCnt"]}");
                // 運賃ID「IF_3」（IF_300_0の頭）と、表にない逆向きの規則を元の規則より前に足す
                new TFareAttributesAccess(conn).Insert(new TFareAttributes { TimetableId = id, FareId = "IF_3", Price = 100 });
                var dao = new TFareRulesAccess(conn);
                // Update rewrites each stored rule into its reverse, and Insert then adds the
                // original back, so the reversed rules are stored ahead of the originals.
                rules.ForEach(r => { dao.Update(r, new TFareRules { RouteId = "R1", OriginId = r.DestinationId, DestinationId = r.OriginId }); dao.Insert(r); });
            }

            // 開き直すと運賃属性と同じ運賃IDの規則から表に出る。同じ停留所を通る経路R2には既存運賃（R1）として適用できる
            foreach (string route in new[] { "R1", "R2" })
            {
                using (GTFSFrm165 frm = new GTFSFrm165(id, "A1", route))
                {
                    Call(frm, "GTFSFrm165_Load", frm, EventArgs.Empty);
                    var table = Control<DataGridView>(frm, "dgvTriangularTable");
                    // R2 has no rules of its own; choosing R1 as the existing fare copies its
                    // values, which fit because R2 uses the same stops.
                    if (route == "R2")
                    {
                        Control<ComboBox>(frm, "cmbExistingFare").SelectedValue = "R1";
                        Call(frm, "BtnExistingFareApply_Click", frm, EventArgs.Empty);
                    }
                    // Both routes must show 300 for 駅前–病院. If the IF_3 attribute (price 100) were
                    // matched by prefix, or the reversed rules were read, different values would
                    // appear here.
                    Assert.Equal("300/200/200", $"{table["colS3_2", 1].Value}/{table["colS3_2", 0].Value}/{table["colS2_1", 1].Value}");
                }
            }

            // 均一運賃に切り替えると区間ごとの規則は消え、経路に1件の規則。開き直すと均一運賃
            using (GTFSFrm165 frm = new GTFSFrm165(id, "A1", "R1"))
            {
                Call(frm, "GTFSFrm165_Load", frm, EventArgs.Empty);
                // Switching the option and registering replaces the per-section rules.
                Control<RadioButton>(frm, "rdoUniform").Checked = true;
                Control<TextBox>(frm, "txtUniformFare").Text = "210";
                Call(frm, "BtnRegist_Click", frm, EventArgs.Empty);
            }
            using (var conn = new BaseConnection())
            {
                var rule = new TFareRulesAccess(conn).Select(id.ToString(), null, "R1", null, null).Single();
                // One rule with fare ID UF_210_0_0 and empty origin and destination covers the
                // whole route.
                Assert.Equal("UF_210_0_0//", $"{rule.FareId}/{rule.OriginId}/{rule.DestinationId}");
            }
            using (GTFSFrm165 frm = new GTFSFrm165(id, "A1", "R1"))
            {
                Call(frm, "GTFSFrm165_Load", frm, EventArgs.Empty);
                // On reload the screen recognises the uniform rule and restores both the option
                // and the amount.
                Assert.True(Control<RadioButton>(frm, "rdoUniform").Checked);
                Assert.Equal("210", Control<TextBox>(frm, "txtUniformFare").Text);
            }
        }

        [Fact]
        public void Fare_FractionalFareRegisteredOnRetryAfterAFailedRegistration()
        {
            // Each statement runs on its own connection, so the trigger is created or dropped
            // before and after the screen's own connections.
            void Sql(string sql)
            {
                using (var conn = new BaseConnection())
                using (var cmd = conn.Connection.CreateCommand())
                {
                    cmd.CommandText = sql;
                    cmd.ExecuteNonQuery();
                }
            }
            // 1回目の登録は運賃ルールの書き込みで失敗させる
            Sql("CREATE TRIGGER fail_rules BEFORE INSERT ON t_fare_rules BEGIN SELECT RAISE(ABORT, 'disk I/O error'); END");
            // The screen stays open across both registration attempts, so the retry reuses the
            // same grid contents.
            using (GTFSFrm165 frm = new GTFSFrm165(id, "A1", "R1"))
            {
                Call(frm, "GTFSFrm165_Load", frm, EventArgs.Empty);
                var fares = Control<DataGridView>(frm, "dgvFareAttribute");
                var table = Control<DataGridView>(frm, "dgvTriangularTable");
                Call(frm, "BtnAddFare_Click", frm, EventArgs.Empty);
                fares.EditingControl.Text = "150.5";
                fares.EndEdit();
                fares.Rows[0].Selected = true;
                table.ClearSelection();
                // Selects all three sections, so the single 150.5 fare is applied to each of them.
                Call(frm, "BtnSelectAllSection_Click", frm, EventArgs.Empty);
                Call(frm, "BtnFareApply_Click", frm, EventArgs.Empty);
                // The trigger aborts the fare rule insert and the screen shows an error, which
                // Call turns into the expected exception.
                Assert.Throws<InvalidOperationException>(() => Call(frm, "BtnRegist_Click", frm, EventArgs.Empty));
                Sql("DROP TRIGGER fail_rules");
                // The retry must succeed once the trigger is gone. The Single calls below require
                // that the failed attempt left no extra fare attribute behind.
                Call(frm, "BtnRegist_Click", frm, EventArgs.Empty);
            }

            // 再登録で停留所のゾーンIDと運賃150.5が書かれ、3区間の規則はそれを指す。開き直しても150.5
            using (var conn = new BaseConnection())
            {
                Assert.Equal("ZS1 ZS2 ZS3", string.Join(" ", new TStopsAccess(conn).Select(id.ToString(), null).Select(s => s.ZoneId).OrderBy(z => z)));
                // The fare ID keeps the decimal point of the price: IF_150.5_0.
                Assert.Equal(150.5m, new TFareAttributesAccess(conn).Select(id.ToString(), "IF_150.5_0").Single().Price);
                Assert.Equal(new[] { "IF_150.5_0", "IF_150.5_0", "IF_150.5_0" }, new TFareRulesAccess(conn).Select(id.ToString(), null, "R1", null, null).Select(r => r.FareId));
            }
            using (GTFSFrm165 frm = new GTFSFrm165(id, "A1", "R1"))
            {
                Call(frm, "GTFSFrm165_Load", frm, EventArgs.Empty);
                // FormattedValue checks the displayed text, so 150.5 must show unrounded in both
                // grids.
                Assert.Equal("150.5/150.5", $"{Control<DataGridView>(frm, "dgvTriangularTable")["colS3_2", 0].FormattedValue}/{Control<DataGridView>(frm, "dgvFareAttribute")[0, 0].FormattedValue}");
            }
        }

        [Fact]
        public void Shape_KmlImportedPointsRegisteredOnTheTripsAndPasteReplacesThem()
        {
            // The KML coordinates are in longitude,latitude,altitude order, so the first point is
            // latitude 35.1 and longitude 139.1.
            string kml = Path.GetTempFileName();
            File.WriteAllText(kml, "<?xml version=\"1.0\"?><kml xmlns=\"http://www.opengis.net/kml/2.2\"><Document><Placemark><LineString>" +
                "<coordinates>139.1,35.1,0 139.2,35.2,0 139.3,35.3,0</coordinates></LineString></Placemark></Document></kml>");
            // Reads the grid's bound ShapesInfo list as "sequence:latitude,longitude" items.
            string Points(GTFSFrm200 frm) => string.Join(" ", ((IEnumerable<ShapesInfo>)Control<DataGridView>(frm, "dgvShapes").DataSource)
                .Select(p => $"{p.ShapePtSeq}:{p.ShapePtLat},{p.ShapePtLon}"));
            using (GTFSFrm200 frm = new GTFSFrm200(id, "R1", ""))
            {
                Call(frm, "GTFSFrm200_Load", frm, EventArgs.Empty);
                Control<TextBox>(frm, "txtPath").Text = kml;
                Call(frm, "BtnImport_Click", frm, EventArgs.Empty);
                // 2点目を直す
                Control<DataGridView>(frm, "dgvShapes")["colShapePtLon", 1].Value = "139.25";
                // Registering assigns one shape to the route's trips and stores the three points.
                Call(frm, "BtnRegist_Click", frm, EventArgs.Empty);
            }
            using (var conn = new BaseConnection())
            {
                // Both R1 trips (T1 and T2) must point to shape 10.
                Assert.All(new TTripsAccess(conn).SelectForRouteId(id.ToString(), "R1"), t => Assert.Equal("10", t.ShapeId));
                Assert.Equal(new[] { 35.1m, 35.2m, 35.3m }, new TShapesAccess(conn).Select(id.ToString(), "10").OrderBy(p => p.ShapePtSequence).Select(p => p.ShapePtLat));
            }

            using (GTFSFrm200 frm = new GTFSFrm200(id, "R1", ""))
            {
                Call(frm, "GTFSFrm200_Load", frm, EventArgs.Empty);
                // On reload the corrected longitude 139.25 is shown for point 2, and the sequences
                // run from 1 to 3.
                Assert.Equal("1:35.1,139.1 2:35.2,139.25 3:35.3,139.3", Points(frm));
                // 貼り付け（コピーボタンと同じ「順序,緯度,経度」も可）で置き換え、緯度の範囲外は登録しない
                Clipboard.SetText("35.4,139.4\r\n9,95.0,139.5\r\n");
                // The first line has two fields (latitude, longitude) and the second has three
                // (sequence, latitude, longitude). The pasted 9 is not kept: the points are
                // renumbered 1 and 2 and replace all three earlier points.
                Call(frm, "btnPaste_Click", frm, EventArgs.Empty);
                // Pasting does not validate, so the out-of-range latitude 95.0 is still shown.
                Assert.Equal("1:35.4,139.4 2:95.0,139.5", Points(frm));
                var ex = Assert.Throws<InvalidOperationException>(() => Call(frm, "BtnRegist_Click", frm, EventArgs.Empty));
                // The message gives the row number counted from 1.
                Assert.Equal("緯度は-90～90の範囲で入力してください。(2行目)", ex.Message);
                Control<DataGridView>(frm, "dgvShapes")["colShapePtLat", 1].Value = "35.5";
                Call(frm, "BtnRegist_Click", frm, EventArgs.Empty);
            }
            using (var conn = new BaseConnection())
            {
                // Only the two pasted points remain for shape 10; the three imported points are
                // gone.
                Assert.Equal("35.4,139.4 35.5,139.5", string.Join(" ", new TShapesAccess(conn).Select(id.ToString(), "10").OrderBy(p => p.ShapePtSequence).Select(p => $"{p.ShapePtLat},{p.ShapePtLon}")));
            }
        }

        [Fact]
        public void RouteName_NameColoursTranslationsAndDirectionSaved()
        {
            using (GTFSFrm140 frm = new GTFSFrm140(id, "R1"))
            {
                Call(frm, "GTFSFrm140_Load", frm, EventArgs.Empty);
                var name = Control<TextBox>(frm, "txtRouteName");
                Assert.Equal("駅前～病院", name.Text);
                // カタカナの経路名を入れて離れると、よみがなと英語が補われる
                name.Text = "エキマエセン";
                // Validated fills the translation grid from the katakana name: a hiragana reading
                // under ja-Hrkt and a romanised name under en.
                Call(frm, "TxtRouteName_Validated", frm, EventArgs.Empty);
                var trans = Control<DataGridView>(frm, "dgvTrans");
                Assert.Equal("ja-Hrkt:えきまえせん en:Ekimaesen", string.Join(" ", trans.Rows.Cast<DataGridViewRow>().Select(r => $"{r.Cells["colLanguage"].Value}:{r.Cells["colTranslation"].Value}")));
                // Row 1 is the en row; the user's text replaces the generated romanisation.
                trans.Rows[1].Cells["colTranslation"].Value = "Ekimae Line";
                // The sample label's background becomes RouteColor as six hex digits: (0x12, 0x34,
                // 0x56) is stored as 123456, while the text colour stays 000000.
                Control<Label>(frm, "lblSample").BackColor = System.Drawing.Color.FromArgb(0x12, 0x34, 0x56);
                // 便は復路（0）、往路（1）にする
                Assert.True(Control<RadioButton>(frm, "rdoReturn").Checked);
                // Changes DirectionId on every R1 trip from 0 to 1 when registering.
                Control<RadioButton>(frm, "rdoOutward").Checked = true;
                // 方面・路線IDは便行先にならない。元の名前で引く翻訳は、その名前の経路がなくなれば消える
                Control<TextBox>(frm, "txtJpParentRouteId").Text = "P10X";
                using (var conn = new BaseConnection())
                {
                    // Renaming R2 leaves no route named 駅前～病院 once R1 is renamed, so translations
                    // keyed by that old name can be removed.
                    new TRoutesAccess(conn).Update(new TRoutes(id, "R2", "A1", "2", "市役所線", "3", "FFFFFF", "000000", "", null, null));
                    new TTranslationsAccess(conn).Insert(new TTranslationsV3 { TimetableId = id, TableName = "routes", FieldName = "route_long_name", Language = "en", Translation = "Ekimae", FieldValue = "駅前～病院" });
                }
                // Registration saves the name, colours, translations, direction and parent route
                // ID in one step.
                Call(frm, "BtnRegist_Click", frm, EventArgs.Empty);
            }
            using (var conn = new BaseConnection())
            {
                TRoutes route = new TRoutesAccess(conn).Select(id.ToString(), "R1", null).Single();
                Assert.Equal("エキマエセン/123456/000000", $"{route.RouteLongName}/{route.RouteColor}/{route.RouteTextColor}");
                // The registered name is also stored as a ja translation, next to the edited en
                // text and the generated reading.
                Assert.Equal("en:Ekimae Line ja:エキマエセン ja-Hrkt:えきまえせん", string.Join(" ", new TTranslationsAccess(conn).SelectV3(id, "routes", "route_long_name", "R1")
                    .OrderBy(t => t.Language).Select(t => $"{t.Language}:{t.Translation}")));
                Assert.All(new TTripsAccess(conn).SelectForRouteId(id.ToString(), "R1"), t => Assert.Equal("1", t.DirectionId));
                Assert.All(new TTripsAccess(conn).SelectForRouteId(id.ToString(), "R1"), t => Assert.Equal("", t.TripHeadsign));
                // The translation inserted under the old name is gone, because no route uses that
                // name any more.
                Assert.Empty(new TTranslationsAccess(conn).SelectByValue(id, "routes", "route_long_name", "駅前～病院"));
            }
        }
    }
}
