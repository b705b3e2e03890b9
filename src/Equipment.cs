/*
 * Keeps an equipment item's EquipInfo together with a cached attribute set. Setting Level, Stage
 * or GrowthLevel writes the new value through to the info. It recomputes the cache only when the
 * value actually differs. StageId selects the rank-up config whose base attributes are multiplied
 * by the growth ratio from the two static helpers.
 */
using UnityEngine;

public class Equipment {
  private EquipInfo _info;
  private CharacterAttributesMin _attributes = new CharacterAttributesMin();

  public Equipment(EquipInfo info) {
    _info = info;
    UpdateAttributes();
  }

  public EquipInfo Info {
    get {
      return _info;
    }
  }

  public CharacterAttributesMin Attributes {
    get {
      return _attributes;
    }
  }

  public int Level {
    get {
      return _info.Level;
    }
    set {
      if (_info.Level == value) {
        return;
      }
      _info.Level = value;
      UpdateAttributes();
    }
  }

  public int Stage {
    get {
      return _info.Stage;
    }
    set {
      if (_info.Stage == value) {
        return;
      }
      _info.Stage = value;
      UpdateAttributes();
    }
  }

  public int GrowthLevel {
    get {
      return _info.GrowthLevel;
    }
    set {
      if (_info.GrowthLevel == value) {
        return;
      }
      _info.GrowthLevel = value;
      UpdateAttributes();
    }
  }

  public int StageId {
    get {
      return EquipmentRankupConfig.GetConfigId(_info.EquipmentId, Stage);
    }
  }

  /// <summary>
  /// Recomputes all six attributes from the config for the current StageId. If no config exists,
  /// the previous values stay untouched, so a new item keeps whatever its attribute object started
  /// with.
  /// </summary>
  private void UpdateAttributes() {
    EquipmentRankupConfigs configs = ConfigManager.Instance.EquipStage;
    EquipmentRankupConfig config = configs.GetConfigById(StageId);

    if (config == null) {
      return;
    }

    CharacterAttributesMin attr = config.Attributes;
    
    float scale = GetGrowthRatio(_info.Level, Info.Stage, _info.GrowthLevel);
    _attributes.atk = attr.atk * scale;
    _attributes.def = attr.def * scale;
    _attributes.crit = attr.crit * scale;
    _attributes.hp = attr.hp * scale;
    _attributes.mp = attr.mp * scale;
    _attributes.sta = attr.sta * scale;
  }

  /// <summary>
  /// Rate and setting are stored in ten-thousandths. With EquipmentGrowthRatio 10000 and
  /// EquipmentGrowthRate 500, the per-level ratio is 1.0^stage * 0.05 = 0.05, so level 4 gives a
  /// scale of 1 + 0.05 * 4 = 1.2.
  /// </summary>
  public static float GetGrowthRatio(int level, int stage, int growthLevel) {
    return 1f + GetGrowthRatio(stage, growthLevel) * level;
  }

  public static float GetGrowthRatio(int stage, int growthLevel) {
    ConfigManager configs = ConfigManager.Instance;
    ExceedGrowthConfig exceedGrowthConfig = configs.ExceedGrowthConfig.GetConfigById(growthLevel);
    ExceedGrowthSetting exceedGrowthSetting = configs.ExceedGrowthSetting.GetConfigById(1); // id in csv always being 1.

    float pow = Mathf.Pow(exceedGrowthSetting.EquipmentGrowthRatio * 0.0001f, (float)stage);

    return exceedGrowthConfig.EquipmentGrowthRate * pow * 0.0001f;
  }
}
