-- GTFS.sql: schema of GTFSApp's local SQLite database; the build creates GTFS.DB from this file.
--
-- t_* tables hold the data of one publication period each (keyed by timetable_id, an INTEGER
-- yyyyMMdd + 3-digit serial made in C#), except t_agency / t_agency_jp, which all periods share.
-- GTFS ids, codes, dates (yyyyMMdd) and times (HH:mm:ss) are TEXT; sequences, price and
-- coordinates are numbers. The DAOs write created_datetime / updated_datetime themselves as
-- 'yyyy/MM/dd HH:mm:ss'; the DEFAULTs only cover rows inserted without them.
-- No foreign keys: the connection does not enable them and no DAO relies on a cascade.

-- agency.txt (shared by all timetables)
CREATE TABLE t_agency (
    agency_id          TEXT PRIMARY KEY,
    agency_name        TEXT,
    agency_url         TEXT,
    agency_timezone    TEXT,
    agency_lang        TEXT,
    agency_phone       TEXT,
    agency_fare_url    TEXT,
    agency_email       TEXT,
    representation_id  TEXT,
    updated_datetime   TEXT DEFAULT (strftime('%Y/%m/%d %H:%M:%S', 'now', 'localtime')),
    created_datetime   TEXT DEFAULT (strftime('%Y/%m/%d %H:%M:%S', 'now', 'localtime'))
);

-- agency_jp.txt (shared by all timetables)
CREATE TABLE t_agency_jp (
    agency_id              TEXT PRIMARY KEY,
    agency_official_name   TEXT,
    agency_zip_number      TEXT,
    agency_address         TEXT,
    agency_president_pos   TEXT,
    agency_president_name  TEXT,
    updated_datetime       TEXT DEFAULT (strftime('%Y/%m/%d %H:%M:%S', 'now', 'localtime')),
    created_datetime       TEXT DEFAULT (strftime('%Y/%m/%d %H:%M:%S', 'now', 'localtime'))
);

-- calendar.txt
CREATE TABLE t_calendar (
    timetable_id      INTEGER,
    service_id        TEXT,
    monday            TEXT,
    tuesday           TEXT,
    wednesday         TEXT,
    thursday          TEXT,
    friday            TEXT,
    saturday          TEXT,
    sunday            TEXT,
    start_date        TEXT,
    end_date          TEXT,
    updated_datetime  TEXT DEFAULT (strftime('%Y/%m/%d %H:%M:%S', 'now', 'localtime')),
    created_datetime  TEXT DEFAULT (strftime('%Y/%m/%d %H:%M:%S', 'now', 'localtime')),
    PRIMARY KEY (timetable_id, service_id)
);

-- calendar_dates.txt
CREATE TABLE t_calendar_dates (
    timetable_id      INTEGER,
    service_id        TEXT,
    date              TEXT,
    exception_type    TEXT,
    updated_datetime  TEXT DEFAULT (strftime('%Y/%m/%d %H:%M:%S', 'now', 'localtime')),
    created_datetime  TEXT DEFAULT (strftime('%Y/%m/%d %H:%M:%S', 'now', 'localtime')),
    PRIMARY KEY (timetable_id, service_id, date)
);

-- fare areas (zones) of a timetable
CREATE TABLE t_fare_area (
    timetable_id      INTEGER,
    fare_area_id      TEXT,
    updated_datetime  TEXT DEFAULT (strftime('%Y/%m/%d %H:%M:%S', 'now', 'localtime')),
    created_datetime  TEXT DEFAULT (strftime('%Y/%m/%d %H:%M:%S', 'now', 'localtime')),
    PRIMARY KEY (timetable_id, fare_area_id)
);

-- fare_attributes.txt
CREATE TABLE t_fare_attributes (
    timetable_id       INTEGER,
    fare_id            TEXT,
    price              NUMERIC,
    payment_method     TEXT,
    transfers          TEXT,
    transfer_duration  TEXT,
    updated_datetime   TEXT DEFAULT (strftime('%Y/%m/%d %H:%M:%S', 'now', 'localtime')),
    created_datetime   TEXT DEFAULT (strftime('%Y/%m/%d %H:%M:%S', 'now', 'localtime')),
    PRIMARY KEY (timetable_id, fare_id)
);

-- fare_rules.txt (no key: origin_id / destination_id are NULL for uniform fares,
-- and imported feeds are not checked for duplicate rules)
CREATE TABLE t_fare_rules (
    timetable_id      INTEGER,
    fare_id           TEXT,
    route_id          TEXT,
    origin_id         TEXT,
    destination_id    TEXT,
    updated_datetime  TEXT DEFAULT (strftime('%Y/%m/%d %H:%M:%S', 'now', 'localtime')),
    created_datetime  TEXT DEFAULT (strftime('%Y/%m/%d %H:%M:%S', 'now', 'localtime'))
);

-- pattern_jp.txt
CREATE TABLE t_pattern_jp (
    timetable_id       INTEGER,
    jp_pattern_id      TEXT,
    route_update_date  TEXT,
    origin_stop        TEXT,
    via_stop           TEXT,
    destination_stop   TEXT,
    updated_datetime   TEXT DEFAULT (strftime('%Y/%m/%d %H:%M:%S', 'now', 'localtime')),
    created_datetime   TEXT DEFAULT (strftime('%Y/%m/%d %H:%M:%S', 'now', 'localtime')),
    PRIMARY KEY (timetable_id, jp_pattern_id)
);

-- routes.txt (route_id stays TEXT; the DAOs compute new ids with route_id + 10)
CREATE TABLE t_routes (
    timetable_id        INTEGER,
    route_id            TEXT,
    agency_id           TEXT,
    route_short_name    TEXT,
    route_long_name     TEXT,
    route_type          TEXT,
    route_color         TEXT,
    route_text_color    TEXT,
    jp_parent_route_id  TEXT,
    updated_datetime    TEXT DEFAULT (strftime('%Y/%m/%d %H:%M:%S', 'now', 'localtime')),
    created_datetime    TEXT DEFAULT (strftime('%Y/%m/%d %H:%M:%S', 'now', 'localtime')),
    PRIMARY KEY (timetable_id, route_id)
);

-- shapes.txt
CREATE TABLE t_shapes (
    timetable_id       INTEGER,
    shape_id           TEXT,
    shape_pt_lat       NUMERIC,
    shape_pt_lon       NUMERIC,
    shape_pt_sequence  INTEGER,
    updated_datetime   TEXT DEFAULT (strftime('%Y/%m/%d %H:%M:%S', 'now', 'localtime')),
    created_datetime   TEXT DEFAULT (strftime('%Y/%m/%d %H:%M:%S', 'now', 'localtime')),
    PRIMARY KEY (timetable_id, shape_id, shape_pt_sequence)
);

-- stops.txt (stops with location_type '1' and their poles with location_type '0')
CREATE TABLE t_stops (
    timetable_id      INTEGER,
    stop_id           TEXT,
    stop_code         TEXT,
    stop_name         TEXT,
    stop_lat          NUMERIC,
    stop_lon          NUMERIC,
    zone_id           TEXT,
    location_type     TEXT,
    parent_station    TEXT,
    updated_datetime  TEXT DEFAULT (strftime('%Y/%m/%d %H:%M:%S', 'now', 'localtime')),
    created_datetime  TEXT DEFAULT (strftime('%Y/%m/%d %H:%M:%S', 'now', 'localtime')),
    PRIMARY KEY (timetable_id, stop_id)
);

-- stop_times.txt (arrival_time / departure_time hold 'dummy' for a stop-order-only trip)
CREATE TABLE t_stop_times (
    timetable_id      INTEGER,
    trip_id           TEXT,
    stop_id           TEXT,
    stop_sequence     INTEGER,
    stop_headsign     TEXT,
    arrival_time      TEXT,
    departure_time    TEXT,
    pickup_type       TEXT,
    drop_off_type     TEXT,
    updated_datetime  TEXT DEFAULT (strftime('%Y/%m/%d %H:%M:%S', 'now', 'localtime')),
    created_datetime  TEXT DEFAULT (strftime('%Y/%m/%d %H:%M:%S', 'now', 'localtime')),
    PRIMARY KEY (timetable_id, trip_id, stop_sequence)
);

-- publication periods (feed_info); the id is assigned by TTimetableAccess.GetNextTimetableId
CREATE TABLE t_timetable (
    timetable_id       INTEGER PRIMARY KEY,
    feed_version       TEXT,
    representation_id  TEXT,
    start_date         TEXT,
    end_date           TEXT,
    updated_datetime   TEXT DEFAULT (strftime('%Y/%m/%d %H:%M:%S', 'now', 'localtime')),
    created_datetime   TEXT DEFAULT (strftime('%Y/%m/%d %H:%M:%S', 'now', 'localtime'))
);

-- transfers.txt (no key: imported feeds may repeat a stop pair)
CREATE TABLE t_transfers (
    timetable_id       INTEGER,
    from_stop_id       TEXT,
    to_stop_id         TEXT,
    transfer_type      TEXT,
    min_transfer_time  TEXT,
    updated_datetime   TEXT DEFAULT (strftime('%Y/%m/%d %H:%M:%S', 'now', 'localtime')),
    created_datetime   TEXT DEFAULT (strftime('%Y/%m/%d %H:%M:%S', 'now', 'localtime'))
);

-- translations.txt (id is assigned by SQLite: the DAOs insert without it and read it as Id)
CREATE TABLE t_translations (
    id                INTEGER PRIMARY KEY,
    timetable_id      INTEGER,
    table_name        TEXT,
    field_name        TEXT,
    language          TEXT,
    translation       TEXT,
    record_id         TEXT,
    record_sub_id     TEXT,
    field_value       TEXT,
    updated_datetime  TEXT DEFAULT (strftime('%Y/%m/%d %H:%M:%S', 'now', 'localtime')),
    created_datetime  TEXT DEFAULT (strftime('%Y/%m/%d %H:%M:%S', 'now', 'localtime'))
);

-- trips.txt (jp_pattern_id is '' or NULL for trips without a stop pattern)
CREATE TABLE t_trips (
    timetable_id      INTEGER,
    trip_id           TEXT,
    trip_headsign     TEXT,
    route_id          TEXT,
    direction_id      TEXT,
    block_id          TEXT,
    shape_id          TEXT,
    service_id        TEXT,
    jp_pattern_id     TEXT,
    updated_datetime  TEXT DEFAULT (strftime('%Y/%m/%d %H:%M:%S', 'now', 'localtime')),
    created_datetime  TEXT DEFAULT (strftime('%Y/%m/%d %H:%M:%S', 'now', 'localtime')),
    PRIMARY KEY (timetable_id, trip_id)
);

-- service day master
CREATE TABLE m_calendar (
    service_id  TEXT PRIMARY KEY,
    monday      TEXT,
    tuesday     TEXT,
    wednesday   TEXT,
    thursday    TEXT,
    friday      TEXT,
    saturday    TEXT,
    sunday      TEXT
);

-- holiday master
CREATE TABLE m_holidays (
    name  TEXT,
    date  TEXT
);
